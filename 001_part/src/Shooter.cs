using UnityEngine;

/// <summary>
/// Weapon of a pooled turret or unit (Container.Shoot). UnitType names its building or unit in the
/// settings, e.g. what tower a build button spawns. On a built tower (its TowerController has a
/// Place) it hits, every kit cooldown seconds of game time, the nearest live enemy unit within the
/// kit radius (world units, measured on the ground plane) with each effect of the kit, a damage
/// between the effect's min and max. The kit is the building's first kit in the settings.
/// </summary>
public class Shooter : ContainerComponent
{
    public XmlTagsUnitType UnitType;

    private float _cooldownLeft;

    public override void Init_DontCallMeManually()
    {
    }

    public override void WakeUp_DontCallMeManually()
    {
        _cooldownLeft = 0f;
    }

    public override void Hibernate_DontCallMeManually()
    {
    }

    private void Update()
    {
        if (parentContainer == null || parentContainer.Tower == null || parentContainer.Tower.Place == null)
        {
            return;
        }
        _cooldownLeft = Mathf.Max(_cooldownLeft - Time.deltaTime, 0f);
        if (_cooldownLeft > 0f)
        {
            return;
        }

        XmlBuilding building = GameSettings.settings.parsed_building_list[UnitType];
        XmlBuildingKit kit = building.parsed_kit_list[building.minKit];
        Container target = FindTarget(kit.radius);
        if (target == null)
        {
            return;
        }
        foreach (CastableEffect effect in kit.parsed_effect_list)
        {
            target.HP.receiveDamage(effect.type, Random.Range(effect.min, effect.max));
        }
        _cooldownLeft = kit.cooldown;
    }

    /// <summary>
    /// The nearest live enemy unit within the radius, or null.
    /// </summary>
    private Container FindTarget(float radius)
    {
        Container nearest = null;
        float nearestDistance = radius;
        Vector3 position = myTransform.position;
        foreach (Object found in Object.FindObjectsOfType(typeof(UnitController)))
        {
            Container unit = ((UnitController)found).ParentContainer;
            if (unit == null || !unit.alive || unit.HP == null)
            {
                continue;
            }
            Vector3 offset = unit.myTransform.position - position;
            offset.y = 0f;
            float distance = offset.magnitude;
            if (distance <= nearestDistance)
            {
                nearestDistance = distance;
                nearest = unit;
            }
        }
        return nearest;
    }
}
