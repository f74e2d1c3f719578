/// <summary>
/// Statistics of the mission in play. Both sets count kills (onUnitKill), units that reached the
/// base (lives lost, checked on each game tick) and positive money and tech changes. The overall
/// set counts from enable() on (GamePlay.Start zeroes its money and tech); the mission set counts
/// money and tech only from the first game tick on, so the starting money that GamePlay.Initialize
/// sets is not counted as earned. disable() stops counting and keeps the values.
/// </summary>
public class Statistics
{
    public StatisticsData missionStatistics = new StatisticsData();

    public StatisticsData overallStatistics = new StatisticsData();

    private bool _enabled;

    private bool _started;

    private int _lives;

    public void enable()
    {
        _enabled = true;
        EventManager.onUnitKill += new ContainerEventHandler(OnUnitKill);
        EventManager.onMoneyChange += OnMoneyChange;
        EventManager.onTechChange += OnTechChange;
        EventManager.onGameTick += new NumberEventHandler(OnGameTick);
    }

    public void disable()
    {
        _enabled = false;
        EventManager.onUnitKill -= new ContainerEventHandler(OnUnitKill);
        EventManager.onMoneyChange -= OnMoneyChange;
        EventManager.onTechChange -= OnTechChange;
        EventManager.onGameTick -= new NumberEventHandler(OnGameTick);
    }

    /// <summary>
    /// Counts a built tower of the type; the most built type is the favourite tower.
    /// </summary>
    public void TowerBuilt(XmlTagsUnitType tower)
    {
        if (!_enabled)
        {
            return;
        }
        AddTower(missionStatistics, tower);
        AddTower(overallStatistics, tower);
    }

    private static void AddTower(StatisticsData data, XmlTagsUnitType tower)
    {
        int count;
        data.towerBuildCount.TryGetValue(tower, out count);
        data.towerBuildCount[tower] = count + 1;
    }

    private void OnUnitKill(Container container)
    {
        missionStatistics.unitKillCount++;
        overallStatistics.unitKillCount++;
    }

    private void OnMoneyChange(float delta)
    {
        if (delta <= 0f)
        {
            return;
        }
        overallStatistics.moneyDeposit += delta;
        if (_started)
        {
            missionStatistics.moneyDeposit += delta;
        }
    }

    private void OnTechChange(int delta)
    {
        if (delta <= 0)
        {
            return;
        }
        overallStatistics.techDeposit += delta;
        if (_started)
        {
            missionStatistics.techDeposit += delta;
        }
    }

    /// <summary>
    /// The first tick marks the start of play and takes the lives as they are; later ticks count
    /// every life lost since the tick before as a unit that reached the base.
    /// </summary>
    private void OnGameTick(float seconds)
    {
        if (!_started)
        {
            _started = true;
            _lives = GamePlay.Lives;
            return;
        }
        if (GamePlay.Lives < _lives)
        {
            missionStatistics.unitEnterBaseCount += _lives - GamePlay.Lives;
            overallStatistics.unitEnterBaseCount += _lives - GamePlay.Lives;
        }
        _lives = GamePlay.Lives;
    }
}
