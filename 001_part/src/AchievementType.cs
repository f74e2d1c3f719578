/// <summary>
/// Achievements. The names are the titles of the achievement list in the settings XML
/// (Enum.Parse) and the keys of Const.IOSAchievements.
/// </summary>
public enum AchievementType
{
    GreenPlanetCompleted,
    RedPlanetCompleted,
    BrownPlanetCompleted,
    GreenPlanetCompletedGold,
    RedPlanetCompletedGold,
    BrownPlanetCompletedGold,
    BlackPlanetFailed,
    BlackPlanetCompletedGold,
    MaxBaseRadarSkill,
    MaxSkillBranch,
    TrikeKilled,
    BuggyKilled,
    BMPKilled,
    TransporterKilled,
    TankKilled,
    HoverKilled,
    KateKilled,
    MaxRankKilled,
    AllTowers,
    MissionMoney,
    MissionTime
}
