using System.Collections.Generic;

/// <summary>
/// Watches the victory conditions added for the mission and raises OnTrigger when one is met,
/// never after the mission is won or lost. Conditions, checked on every game tick (kills on
/// onUnitKill):
/// AllUnitsKilled - UnitController.UnitCount is back to 0 after it was above 0 and no wave is
/// counting down (MenuNextWave.State is not CountDownToNextWave);
/// EarnedMoney - the money earned in the mission reaches the MissionMoney achievement value;
/// EnemyBuildingsDestroyed - an enemy without a move component (a building) is killed;
/// TowerPlaceBuilding - a tower is built (Statistics.TowerBuilt).
/// </summary>
public class VictoryTrigger
{
    public delegate void TriggerEventHandler(VictoryTrigger.VictoryTriggerTypes trigger);

    public enum VictoryTriggerTypes
    {
        AllUnitsKilled,
        EarnedMoney,
        EnemyBuildingsDestroyed,
        TowerPlaceBuilding
    }

    public VictoryTrigger.TriggerEventHandler OnTrigger;

    private readonly List<VictoryTriggerTypes> _triggers = new List<VictoryTriggerTypes>();

    private bool _unitsSeen;

    private bool _buildingDestroyed;

    private bool _subscribed;

    public void Add(VictoryTrigger.VictoryTriggerTypes trigger)
    {
        _triggers.Add(trigger);
        if (_subscribed)
        {
            return;
        }
        _subscribed = true;
        EventManager.onGameTick += new NumberEventHandler(OnGameTick);
        EventManager.onUnitKill += new ContainerEventHandler(OnUnitKill);
    }

    /// <summary>
    /// Drops every condition, so nothing triggers any more.
    /// </summary>
    public void Reset()
    {
        _triggers.Clear();
    }

    private void OnUnitKill(Container container)
    {
        if (container.Move == null)
        {
            _buildingDestroyed = true;
        }
        Check();
    }

    private void OnGameTick(float seconds)
    {
        Check();
    }

    private void Check()
    {
        if (UnitController.UnitCount > 0)
        {
            _unitsSeen = true;
        }
        if (GamePlay.State == GameState.Win || GamePlay.State == GameState.Loose)
        {
            return;
        }
        foreach (VictoryTriggerTypes trigger in _triggers)
        {
            if (IsMet(trigger))
            {
                if (OnTrigger != null)
                {
                    OnTrigger(trigger);
                }
                return;
            }
        }
    }

    private bool IsMet(VictoryTriggerTypes trigger)
    {
        switch (trigger)
        {
            case VictoryTriggerTypes.AllUnitsKilled:
                return _unitsSeen && UnitController.UnitCount == 0 && MenuNextWave.State != WaveState.CountDownToNextWave;
            case VictoryTriggerTypes.EarnedMoney:
                return GamePlay.GameStatistics.missionStatistics.moneyDeposit
                    >= GameSettings.settings.parsed_achievement_list[AchievementType.MissionMoney].value;
            case VictoryTriggerTypes.EnemyBuildingsDestroyed:
                return _buildingDestroyed;
            case VictoryTriggerTypes.TowerPlaceBuilding:
                return GamePlay.GameStatistics.missionStatistics.towerBuildCount.Count > 0;
        }
        return false;
    }
}
