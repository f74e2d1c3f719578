using UnityEngine;

/// <summary>
/// Do not store references of Container objects in your classes
/// If you want to have controll over one container, store it in and array of containers in ObjectPool, and just leave an index in your class
/// </summary>
public class ContainerPool
{
    private GameObject prefab;

    private UnsafeFixedStack unusedContainers;

    private Container[] containers;

    private bool canGrow = true;

    private float getInterval;
    private float lastGetTime;

    private int TotalCreations;
    private int TotalWakeUps;
    private int TotalHibernatedBySelf;
    private int TotalHibernatedByOthers;

    /// <summary>
    /// Slots start empty; containers are instantiated lazily by Get as they are needed.
    /// </summary>
    public ContainerPool(GameObject _prefab, int _poolSize, bool _canGrow, float _getInterval)
    {
        prefab = _prefab;
        canGrow = _canGrow;
        containers = new Container[_poolSize];
        unusedContainers = new UnsafeFixedStack(_poolSize);
        getInterval = _getInterval;
    }

    public Container Get()
    {
        if (getInterval > 0)
        {
            // With a positive interval, calls closer together than getInterval in real time return
            // null, and only successful passes move lastGetTime.
            float elapsed = Time.realtimeSinceStartup - lastGetTime;
            if (elapsed < getInterval) { return null; }
            else { lastGetTime = Time.realtimeSinceStartup; }
        }

        // A negative index means the free stack is empty.
        int idx = unusedContainers.getValue();

        if (idx < 0)
        {
            int foundEmpty = -1;
            for (int i = 0; i < containers.Length; i++)
            {
                if (containers[i] == null) { foundEmpty = i; break; }
            }
            if (foundEmpty >= 0)
            {
                containers[foundEmpty] = new Container(prefab, this, foundEmpty);
                TotalCreations++;
                // A fresh container is pushed as free and then popped at once, so it takes the same
                // path as reused ones without a second getInterval check.
                Store(foundEmpty);

                return containers[unusedContainers.getValue()];
            }
            else if (canGrow)
            {

                // grow pool
                int newSize = containers.Length + ObjectPool.BufferStepValue;
                Container[] newContainers = new Container[newSize];
                // The free stack is rebuilt empty, so indices stored in the old stack are dropped;
                // they are all in use here because the stack was empty.
                unusedContainers = new UnsafeFixedStack(newSize);
                for (int i = 0; i < containers.Length; i++)
                {
                    newContainers[i] = containers[i];
                }
                containers = newContainers;
                return Get();
            }
        }
        else
        {
            return containers[idx];
        }

        // Reached only when every slot is filled and the pool may not grow.
        return null;
    }

    internal void Store(int index)
    {
        unusedContainers.addValue(index);
    }

    internal void IncrementWakeUps() { TotalWakeUps++; }
    internal void IncrementHibernatesByOthers() { TotalHibernatedByOthers++; }
    internal void IncrementHibernatesBySelf() { TotalHibernatedBySelf++; }

    public int TotalAlive
    {
        set { }
        get { return 0; }
    }
}
