using System.Collections.Generic;

/// <summary>
/// Counters of one statistics set: units killed, units that reached the base, money and tech
/// earned, and towers built per type.
/// </summary>
public class StatisticsData
{
    public float moneyDeposit;

    public float techDeposit;

    public int unitKillCount;

    public int unitEnterBaseCount;

    public readonly Dictionary<XmlTagsUnitType, int> towerBuildCount = new Dictionary<XmlTagsUnitType, int>();

    public int getTotalUnitKillCount()
    {
        return unitKillCount;
    }

    public int getTotalUnitEnterBaseCount()
    {
        return unitEnterBaseCount;
    }

    /// <summary>
    /// The tower type built most often; unknown when none was built (the first type wins a tie).
    /// </summary>
    public XmlTagsUnitType getFavoriteTower()
    {
        XmlTagsUnitType favorite = XmlTagsUnitType.unknown;
        int count = 0;
        foreach (KeyValuePair<XmlTagsUnitType, int> pair in towerBuildCount)
        {
            if (pair.Value > count)
            {
                favorite = pair.Key;
                count = pair.Value;
            }
        }
        return favorite;
    }
}
