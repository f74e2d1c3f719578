using UnityEngine;

/// <summary>
/// A pooled enemy unit (Container.Unit): counted while it is alive, and worth money when killed.
/// </summary>
public class UnitController : ContainerComponent
{
    /// <summary>
    /// Units alive in the mission.
    /// </summary>
    public static int UnitCount;

    /// <summary>
    /// Settings kit (level) of the unit.
    /// </summary>
    public int Kit = 1;

    public override void Init_DontCallMeManually()
    {
    }

    public override void WakeUp_DontCallMeManually()
    {
        UnitCount++;
    }

    public override void Hibernate_DontCallMeManually()
    {
        UnitCount--;
    }

    /// <summary>
    /// Money for the kill: between the kit's minmoney and maxmoney in the settings.
    /// </summary>
    public float getCost()
    {
        XmlUnitKit kit = GameSettings.settings.parsed_unit_list[parentContainer.Move.XmlTagUnitType].parsed_kit_list[Kit];
        return Random.Range(kit.minmoney, kit.maxmoney);
    }
}
