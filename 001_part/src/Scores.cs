using System.Linq;

/// <summary>
/// Scores of the mission in play: unit scores add the settings score of the kit of every unit
/// killed; money, tech and rank scores are the money, tech and lives the player holds. The total is their sum times
/// 1 + score_multiplier of the selected difficulty, as the end-of-mission score block shows it.
/// disable() stops counting and keeps the values of that moment.
/// </summary>
public class Scores
{
    private bool _enabled;

    private float _unitScores;

    private float _moneyScores;

    private float _techScores;

    private float _rankScores;

    public void enable()
    {
        _enabled = true;
        EventManager.onUnitKill += new ContainerEventHandler(OnUnitKill);
    }

    public void disable()
    {
        _moneyScores = getMoneyScores();
        _techScores = getTechScores();
        _rankScores = getRankScores();
        _enabled = false;
        EventManager.onUnitKill -= new ContainerEventHandler(OnUnitKill);
    }

    public float getUnitScores()
    {
        return _unitScores;
    }

    public float getMoneyScores()
    {
        return _enabled ? GamePlay.Money : _moneyScores;
    }

    public float getTechScores()
    {
        return _enabled ? GamePlay.Tech : _techScores;
    }

    public float getRankScores()
    {
        return _enabled ? GamePlay.Lives : _rankScores;
    }

    public float getTotalScores()
    {
        float multiplier = 1f + GameSettings.settings.difficulty_list.First(x => x.value == GamePlay.SelectedDifficult).score_multiplier;
        return (getUnitScores() + getMoneyScores() + getTechScores() + getRankScores()) * multiplier;
    }

    private void OnUnitKill(Container container)
    {
        XmlUnit unit = GameSettings.settings.parsed_unit_list[container.Move.XmlTagUnitType];
        _unitScores += unit.parsed_kit_list[container.Unit.Kit].score;
    }
}
