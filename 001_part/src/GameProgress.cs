using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Results of the current save slot per planet and mission: best stars, best scores and the
/// highest difficulty won. A mission counts as completed once it has stars (every win gives at
/// least one). Missions are named by their settings code (1-based) except in IsMissionAvailable and
/// GetNextMission, which take the 0-based index the mission menu uses (code - 1). The data is kept
/// in Persist under "Progress_&lt;planet&gt;_&lt;code&gt;_Stars|Scores|Difficulty".
/// </summary>
public class GameProgress
{
    /// <summary>
    /// Highest result of GamePlay.CalculateStars.
    /// </summary>
    private const int MaxStarsPerMission = 3;

    private class MissionResult
    {
        public int Stars;
        public float Scores;
        public DifficultyType Difficulty;
    }

    private readonly Dictionary<string, MissionResult> _results = new Dictionary<string, MissionResult>();

    /// <summary>
    /// Reloads the results whenever a save slot is loaded.
    /// </summary>
    public void Enable()
    {
        EventManager.onAfterLoad += LoadDataForSlots;
    }

    /// <summary>
    /// Reads the results of the loaded slot from Persist.
    /// </summary>
    public void LoadDataForSlots()
    {
        _results.Clear();
        foreach (XmlMission mission in GameSettings.settings.system.mission_list)
        {
            string key = GetKey(mission.planet, mission.code);
            if (!Persist.HasKey(key + "_Stars"))
            {
                continue;
            }
            _results[key] = new MissionResult
            {
                Stars = Persist.GetValue<int>(key + "_Stars"),
                Scores = Persist.GetValue<float>(key + "_Scores"),
                Difficulty = (DifficultyType)Persist.GetValue<int>(key + "_Difficulty")
            };
        }
    }

    /// <summary>
    /// Writes the results into Persist; runs before every save.
    /// </summary>
    public void Save()
    {
        foreach (KeyValuePair<string, MissionResult> pair in _results)
        {
            Persist.SetValue<int>(pair.Key + "_Stars", pair.Value.Stars);
            Persist.SetValue<float>(pair.Key + "_Scores", pair.Value.Scores);
            Persist.SetValue<int>(pair.Key + "_Difficulty", (int)pair.Value.Difficulty);
        }
    }

    /// <summary>
    /// Records a won mission, keeping the best stars and scores and the highest difficulty.
    /// </summary>
    public void SetValue(PlanetType planet, int code, DifficultyType difficulty, float scores, int stars)
    {
        string key = GetKey(planet, code);
        MissionResult result;
        if (!_results.TryGetValue(key, out result))
        {
            _results[key] = new MissionResult { Stars = stars, Scores = scores, Difficulty = difficulty };
            return;
        }
        result.Stars = Math.Max(result.Stars, stars);
        result.Scores = Math.Max(result.Scores, scores);
        if ((int)difficulty > (int)result.Difficulty)
        {
            result.Difficulty = difficulty;
        }
    }

    public bool IsMissionCompleted(PlanetType planet, int code)
    {
        return GetStarsForMission(planet, code) > 0;
    }

    public int GetStarsForMission(PlanetType planet, int code)
    {
        MissionResult result;
        return _results.TryGetValue(GetKey(planet, code), out result) ? result.Stars : 0;
    }

    public float GetScores(PlanetType planet, int code)
    {
        MissionResult result;
        return _results.TryGetValue(GetKey(planet, code), out result) ? result.Scores : 0f;
    }

    /// <summary>
    /// Highest difficulty the mission was won on; INCOGNITA (shown as unknown) before the first win.
    /// </summary>
    public DifficultyType GetMaxDifficulty(PlanetType planet, int code)
    {
        MissionResult result;
        return _results.TryGetValue(GetKey(planet, code), out result) ? result.Difficulty : DifficultyType.INCOGNITA;
    }

    public int GetTotalStars()
    {
        return _results.Values.Sum(x => x.Stars);
    }

    /// <summary>
    /// Stars of all missions in the settings when each has the highest result.
    /// </summary>
    public int GetMaxStars()
    {
        return GameSettings.settings.system.mission_list.Length * MaxStarsPerMission;
    }

    /// <summary>
    /// A mission is open when the stars earned plus the bought hammers reach its stars_req and,
    /// except for a planet's first mission, the mission before it on the planet is completed.
    /// </summary>
    public bool IsMissionAvailable(PlanetType planet, int index)
    {
        XmlMission mission = GameSettings.settings.system.mission_list.FirstOrDefault(x => x.planet == planet && x.code == index + 1);
        if (mission == null)
        {
            return false;
        }
        if (GetTotalStars() + GamePlay.BoughtHammers < mission.stars_req)
        {
            return false;
        }
        return index == 0 || IsMissionCompleted(planet, index);
    }

    /// <summary>
    /// The mission to offer after the last one played (0-based index, -1 when none): the one after
    /// it after a win (the next planet's first after a planet's last), otherwise the same one.
    /// </summary>
    public MissionInfo GetNextMission(PlanetType planet, int index, GameState lastState)
    {
        MissionInfo info = new MissionInfo { Planet = planet, Mission = Math.Max(index, 0) };
        if (index < 0 || lastState != GameState.Win)
        {
            return info;
        }

        if (index + 1 < Const.PlanetMissionDict[planet].Length)
        {
            info.Mission = index + 1;
            return info;
        }

        PlanetType[] planets = (PlanetType[])Enum.GetValues(typeof(PlanetType));
        int next = Array.IndexOf(planets, planet) + 1;
        if (next < planets.Length)
        {
            info.Planet = planets[next];
            info.Mission = 0;
        }
        return info;
    }

    private static string GetKey(PlanetType planet, int code)
    {
        return string.Format("Progress_{0}_{1}", planet, code);
    }
}
