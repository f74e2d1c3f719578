/*
 * A help overlay for the skills screen. Each wake-up it places a configured set of pooled
 * containers on itself, pairing prefabs with positions by index, and returns them to the pool on
 * hibernate. Each placed button gets this menu as its parent. The first focus loss after each
 * wake-up is ignored; later ones play the hide animation.
 */
using UnityEngine;
using System.Collections;

public  sealed class MenuSkillsHelp: MenuBase
{
    public GameObject[] commonPrefabs;

    public Vector2[] commonPositions;

    private Container[] commonInstances;

    private bool first;
	
	public override void Init_DontCallMeManually ()
    {
		base.Init_DontCallMeManually ();
	}

	public override void Hibernate_DontCallMeManually ()
    {
        destroyInstances(commonInstances);

        base.Hibernate_DontCallMeManually ();
	}

	protected override void PostWakeUp ()
    {
		base.PostWakeUp ();

		instantiatePrefabs(commonPrefabs, commonPositions, out commonInstances);
		first = true;
	}

	protected override void processFocusLoss ()
    {
        if (!first)
            PlayHideAnimation();
        else
            first = false;

	}

	protected override void OnMenuShow ()
    {
        base.OnMenuShow();
	}

    private void instantiatePrefabs(GameObject[] prefabs, Vector2[] prefabPositions, out Container[] instances)
    {
        // Both arrays must be set and of equal length; otherwise nothing is placed and instances
        // is null, which destroyInstances accepts.
        if ((prefabs != null) && (prefabPositions != null) && (prefabs.Length == prefabPositions.Length))
        {
            instances = new Container[prefabs.Length];

            for (int i = 0; i < instances.Length; i++)
            {
                // An empty prefab slot, or a null from the pool, leaves a null entry so indices
                // still line up with positions.
                Container instance = (prefabs[i] != null) ? ObjectPool.Get(prefabs[i]) : null;

                if (instance != null)
                {
                    instance.WakeUp(myTransform, new Vector3(prefabPositions[i].x, prefabPositions[i].y, 0f));
                    if (instance.Button != null)
                        instance.Button.SetParentMenu(this);
                }

                instances[i] = instance;
            }
        }
        else
        {
            instances = null;
        }
    }
	
    private void destroyInstances(Container[] instances)
    {
        if(instances!=null)
            for (int i = 0; i < instances.Length; i++)
                if(instances[i]!=null)
                {
                    instances[i].ReturnToPool();
                    instances[i] = null;
                }

    }

    public override void Command(Hashtable args)
    {
        
    }
}
