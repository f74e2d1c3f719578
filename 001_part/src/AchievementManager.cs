using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Achievements of the current save slot. Check decides whether an achievement is earned now and
/// reports each one once; earned achievements are kept in Persist as "Achievement_&lt;type&gt;".
/// An earned achievement is logged and, for a player signed in to Game Center, reported there under
/// its Game Center id (Const.IOSAchievements).
/// </summary>
public class AchievementManager
{
    private const string KeyPrefix = "Achievement_";

    private readonly List<AchievementType> _earned = new List<AchievementType>();

    /// <summary>
    /// Reads the achievements of the loaded slot and hooks saving and slot loading; called once per
    /// scene after the events were reset.
    /// </summary>
    public void Enable()
    {
        Load();
        EventManager.onBeforeSave += new VoidEventHandler(Save);
        EventManager.onAfterLoad += Load;
    }

    public void Check(AchievementType achievement)
    {
        if (_earned.Contains(achievement) || !IsEarned(achievement))
        {
            return;
        }
        _earned.Add(achievement);
        Persist.SetValue<bool>(KeyPrefix + achievement, true);

        string id = Const.IOSAchievements[achievement];
        Debug.Log(string.Format("Achievement earned: {0} ({1})", achievement, id));
        if (GameCenterBinding.isPlayerAuthenticated())
        {
            GameCenterBinding.reportAchievement(id, 100f);
        }
    }

    /// <summary>
    /// Planet achievements need every mission of the planet won (gold: with the most stars);
    /// BlackPlanetFailed a lost mission on the black planet; MissionMoney money earned in the mission
    /// and MissionTime a win within the seconds of the achievement's settings value; the skill
    /// achievements all Base and Radar skills at their top level, or one weapon branch.
    /// </summary>
    private bool IsEarned(AchievementType achievement)
    {
        switch (achievement)
        {
            case AchievementType.GreenPlanetCompleted:
                return IsPlanetCompleted(PlanetType.Planet1Green, 1);
            case AchievementType.RedPlanetCompleted:
                return IsPlanetCompleted(PlanetType.Planet2Red, 1);
            case AchievementType.BrownPlanetCompleted:
                return IsPlanetCompleted(PlanetType.Planet3Brown, 1);
            case AchievementType.GreenPlanetCompletedGold:
                return IsPlanetCompleted(PlanetType.Planet1Green, 3);
            case AchievementType.RedPlanetCompletedGold:
                return IsPlanetCompleted(PlanetType.Planet2Red, 3);
            case AchievementType.BrownPlanetCompletedGold:
                return IsPlanetCompleted(PlanetType.Planet3Brown, 3);
            case AchievementType.BlackPlanetCompletedGold:
                return IsPlanetCompleted(PlanetType.Planet4Black, 3);
            case AchievementType.BlackPlanetFailed:
                return GamePlay.PlanetType == PlanetType.Planet4Black && GamePlay.State == GameState.Loose;
            case AchievementType.MissionMoney:
                return GamePlay.GameStatistics.missionStatistics.moneyDeposit >= GetValue(achievement);
            case AchievementType.MissionTime:
                return GamePlay.State == GameState.Win && GamePlay.GameTime <= GetValue(achievement);
            case AchievementType.MaxBaseRadarSkill:
                return GamePlay.SkillManager.IsTargetMaxed(SkillTarget.Base) && GamePlay.SkillManager.IsTargetMaxed(SkillTarget.Radar);
            case AchievementType.MaxSkillBranch:
                return GamePlay.SkillManager.IsTargetMaxed(SkillTarget.Kinetic)
                    || GamePlay.SkillManager.IsTargetMaxed(SkillTarget.Explosive)
                    || GamePlay.SkillManager.IsTargetMaxed(SkillTarget.Energy);
        }
        return false;
    }

    private static bool IsPlanetCompleted(PlanetType planet, int stars)
    {
        return GameSettings.settings.system.mission_list
            .Where(x => x.planet == planet)
            .All(x => GamePlay.GameProgress.GetStarsForMission(planet, x.code) >= stars);
    }

    private static float GetValue(AchievementType achievement)
    {
        return GameSettings.settings.parsed_achievement_list[achievement].value;
    }

    private void Load()
    {
        _earned.Clear();
        foreach (AchievementType achievement in Enum.GetValues(typeof(AchievementType)))
        {
            if (Persist.HasKey(KeyPrefix + achievement))
            {
                _earned.Add(achievement);
            }
        }
    }

    private void Save()
    {
        foreach (AchievementType achievement in _earned)
        {
            Persist.SetValue<bool>(KeyPrefix + achievement, true);
        }
    }
}
