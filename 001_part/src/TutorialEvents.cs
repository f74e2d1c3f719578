/// <summary>
/// Tutorial triggers; the names are the titles of the tutorial list in the settings XML.
/// </summary>
public enum TutorialEvents
{
    FirstEnemyUnitAttack
}
