using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools of prefab instances, one ContainerPool per prefab. Idle instances sit under the
/// "ObjectPool" object of the scene; pooled objects belong to the scene, so when a scene load has
/// destroyed that object the pools start again empty.
/// </summary>
public static class ObjectPool
{
    /// <summary>
    /// Slots a pool without a limiter starts with.
    /// </summary>
    private const int DefaultPoolSize = 10;

    /// <summary>
    /// Slots a full pool that may grow adds at a time.
    /// </summary>
    public static int BufferStepValue = 10;

    private static readonly Dictionary<GameObject, ContainerPool> _pools = new Dictionary<GameObject, ContainerPool>();

    private static Transform _root;

    /// <summary>
    /// The parent of idle pooled objects; made again (with all pools emptied) when the scene's
    /// one is gone.
    /// </summary>
    public static Transform myTransform
    {
        get
        {
            EnsureRoot();
            return _root;
        }
    }

    /// <summary>
    /// A sleeping instance of the prefab from its pool, or null when the pool has none to give
    /// (full and limited, or asked again within its limiter's time interval). A prefab that
    /// carries an ObjectPoolLimiter gets a pool of LimitedTo slots that does not grow; any other
    /// prefab gets a pool that grows by BufferStepValue.
    /// </summary>
    public static Container Get(GameObject prefab)
    {
        ContainerPool pool = GetPool(prefab);
        Container container = pool.Get();
        if (container != null)
        {
            container.isInPool_AccessedFromObjectPoolOnly = false;
        }
        return container;
    }

    /// <summary>
    /// A new empty object under the pool root, for a caller to keep and move as a reference point.
    /// </summary>
    public static Transform GetDummy()
    {
        GameObject dummy = new GameObject("Dummy");
        dummy.transform.parent = myTransform;
        return dummy.transform;
    }

    private static void EnsureRoot()
    {
        if (_root == null)
        {
            _pools.Clear();
            _root = new GameObject("ObjectPool").transform;
        }
    }

    private static ContainerPool GetPool(GameObject prefab)
    {
        // Checked first, so pools of a destroyed scene are never handed out.
        EnsureRoot();

        ContainerPool pool;
        if (!_pools.TryGetValue(prefab, out pool))
        {
            ObjectPoolLimiter limiter = prefab.GetComponent<ObjectPoolLimiter>();
            if (limiter != null)
            {
                pool = new ContainerPool(prefab, limiter.LimitedTo, false, limiter.TimeInterval);
            }
            else
            {
                pool = new ContainerPool(prefab, DefaultPoolSize, true, 0f);
            }
            _pools.Add(prefab, pool);
        }
        return pool;
    }
}
