using UnityEngine;

/// <summary>
/// Build cost of a tower type: the cost of the type's first kit in the settings, raised by
/// GamePlay.PriceGrowth of that cost for every tower built in the mission, counting up to
/// GamePlay.PriceLimit towers.
/// </summary>
public static class TowerCost
{
    private static int _towerCounter;

    public static void ClearTowerCounter()
    {
        _towerCounter = 0;
    }

    /// <summary>
    /// Counts a tower built, so the next one costs more.
    /// </summary>
    public static void CountTower()
    {
        _towerCounter++;
    }

    public static float GetTowerBuildCostByType(XmlTagsUnitType towerType)
    {
        XmlBuilding building = GameSettings.settings.parsed_building_list[towerType];
        float cost = building.parsed_kit_list[building.minKit].cost;
        return cost * (1f + GamePlay.PriceGrowth * Mathf.Min(_towerCounter, GamePlay.PriceLimit));
    }
}
