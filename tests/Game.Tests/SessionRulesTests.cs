/*
 * In-process checks of the session rules: stars and scores at the end of a mission, skill upgrades
 * paid in points, tower prices, the AllUnitsKilled victory trigger, and damage to a unit. Each
 * test starts from World.New() and sets static values such as GamePlay's money and lives,
 * UnitController.UnitCount or MenuNextWave.State directly. It then calls the rule and checks the
 * result. GamePlay's PriceGrowth and PriceLimit are set through SetGamePlay by reflection.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The session rules that the mission, progress and skill jobs rest on.</summary>
public class SessionRulesTests
{
    [Fact]
    public void StarsAndScoresOfAFinishedMission()
    {
        World.New();
        GamePlay.SelectedDifficult = DifficultyType.Normal;
        GamePlay.Money = 605;
        GamePlay.Tech = 40;
        GamePlay.Lives = 20;
        var scores = new Scores();
        scores.enable();

        GamePlay.IsGateDestroyed = false;
        // With the gate standing and all 20 lives, the mission is worth 3 stars.
        Assert.Equal(3, GamePlay.CalculateStars());
        // The gate fell: two stars with at least half of the starting 20 lives left, else one.
        GamePlay.IsGateDestroyed = true;
        GamePlay.Lives = 10;
        Assert.Equal(2, GamePlay.CalculateStars());
        GamePlay.Lives = 9;
        Assert.Equal(1, GamePlay.CalculateStars());

        // The total adds money, tech and lives: 605 + 40 + 9 = 654.
        Assert.Equal(605f + 40f + 9f, scores.getTotalScores());
        scores.disable();
        // After disable, a change to money no longer moves the total, which stays at 654.
        GamePlay.Money = 0;
        Assert.Equal(605f + 40f + 9f, scores.getTotalScores());
    }

    [Fact]
    public void SkillPointsRaiseSkillsRowByRowAndComeBackWhenLowered()
    {
        World.New();
        var skills = new SkillManager();
        var kinetic = new List<SkillTarget> { SkillTarget.Kinetic };
        skills.SkillPoints = 1;

        // A skill of the second row needs the one of the first row below it first.
        Assert.False(skills.UpgradeSkill((SkillPriority)1, new List<SkillTarget> { SkillTarget.Kinetic, SkillTarget.Explosive, SkillTarget.Energy }));
        // Row 0 takes the one point and goes to level 1; a second upgrade then fails because no
        // points are left.
        Assert.True(skills.UpgradeSkill((SkillPriority)0, kinetic));
        Assert.Equal(0, skills.SkillPoints);
        Assert.Equal((SkillLevel)1, skills.GetSkillLevel((SkillPriority)0, kinetic));
        Assert.False(skills.UpgradeSkill((SkillPriority)0, kinetic));

        // Lowering the skill gives the point back, and lowering it below level 0 fails.
        Assert.True(skills.DegradeSkill((SkillPriority)0, kinetic));
        Assert.Equal(1, skills.SkillPoints);
        Assert.False(skills.DegradeSkill((SkillPriority)0, kinetic));
    }

    [Fact]
    public void TowerCostGrowsWithEachTowerUpToTheLimit()
    {
        World.New();
        // As GamePlay.Initialize sets them from the settings (growth 0.1, limit 10 towers).
        SetGamePlay("PriceGrowth", GameSettings.settings.system.price_growth);
        SetGamePlay("PriceLimit", (int)GameSettings.settings.system.price_limit);
        TowerCost.ClearTowerCounter();

        // The base minigun cost is 100; after one counted tower it is 100 × (1 + 0.1) = 110.
        Assert.Equal(100f, TowerCost.GetTowerBuildCostByType(XmlTagsUnitType.minigun));
        TowerCost.CountTower();
        Assert.Equal(110f, TowerCost.GetTowerBuildCostByType(XmlTagsUnitType.minigun), 3);
        for (int i = 0; i < 20; i++)
        {
            TowerCost.CountTower();
        }
        // 21 towers have been counted, but the limit of 10 caps the growth: 100 × (1 + 0.1 × 10) =
        // 200.
        Assert.Equal(200f, TowerCost.GetTowerBuildCostByType(XmlTagsUnitType.minigun), 3);
        TowerCost.ClearTowerCounter();
        // Clearing the counter brings the price back to the base of 100.
        Assert.Equal(100f, TowerCost.GetTowerBuildCostByType(XmlTagsUnitType.minigun));
    }

    [Fact]
    public void AllUnitsKilledFiresOnceTheLastWaveIsGone()
    {
        World.New();
        GamePlay.State = GameState.Game;
        var fired = new List<VictoryTrigger.VictoryTriggerTypes>();
        var trigger = new VictoryTrigger();
        trigger.OnTrigger += fired.Add;
        trigger.Add(VictoryTrigger.VictoryTriggerTypes.AllUnitsKilled);

        // While the next wave counts down, ticks with no units, then with 3, then with none again
        // do not fire the trigger.
        MenuNextWave.State = WaveState.CountDownToNextWave;
        UnitController.UnitCount = 0;
        EventManager.onGameTick(1f);
        UnitController.UnitCount = 3;
        EventManager.onGameTick(1f);
        // Every unit gone while another wave counts down: not yet.
        UnitController.UnitCount = 0;
        EventManager.onGameTick(1f);
        Assert.Empty(fired);

        // With the wave state at Start and no units, one tick fires AllUnitsKilled once; after
        // Reset, a further tick adds nothing.
        MenuNextWave.State = WaveState.Start;
        EventManager.onGameTick(1f);
        Assert.Equal(new[] { VictoryTrigger.VictoryTriggerTypes.AllUnitsKilled }, fired);
        trigger.Reset();
        EventManager.onGameTick(1f);
        Assert.Single(fired);
    }

    [Fact]
    public void UnitLosesTheDamageOverItsArmorAndIsKilledAtZeroHitPoints()
    {
        World.New();
        GameObject map = new GameObject("Map");
        Build.Add<Map>(map, "CellSize", 2f, "TerrainRows", new[] { "RRRR" });
        map.GetComponent<Map>().LoadMap();
        GameObject prefab = Build.Prefab("trike");
        Build.Add<UnitController>(prefab);
        Build.Add<GroundMove>(prefab, "XmlTagUnitType", XmlTagsUnitType.trike);
        Build.Add<UnitHP>(prefab);
        var killed = new List<Container>();
        EventManager.onUnitKill += killed.Add;
        // The count is reset so that the checks below see only this unit.
        UnitController.UnitCount = 0;

        Container unit = ObjectPool.Get(prefab);
        unit.WakeUp(new Vector3(1f, 0f, 1f));
        var hitPoints = (UnitHP)unit.HP;
        // The trike's kit: 50 hp, armor 2, worn down by 0.5 a hit.
        hitPoints.receiveDamage(CastableEffectType.Kinetic, 20f);
        // 20 damage less 2 armor takes 18, so 50 − 18 = 32, and the hit wears the armor down to
        // 1.5.
        Assert.Equal(32f, hitPoints.hp);
        Assert.Equal(1.5f, hitPoints.armor);
        hitPoints.receiveDamage(CastableEffectType.Kinetic, 1f);
        // A hit of 1 is below the armor of 1.5 and takes no hit points, and the unit is still
        // counted.
        Assert.Equal(32f, hitPoints.hp);
        Assert.Equal(1, UnitController.UnitCount);

        hitPoints.receiveDamage(CastableEffectType.Explosive, 40f);
        // 40 explosive damage is more than the 32 left: the unit is killed, the kill event
        // receives its container, and it leaves the unit count.
        Assert.Equal(new[] { unit }, killed);
        Assert.False(unit.alive);
        Assert.Equal(0, UnitController.UnitCount);
    }

    private static void SetGamePlay(string property, object value)
    {
        // If the name is not a public static property of GamePlay, GetProperty returns null and
        // the SetValue call throws.
        typeof(GamePlay).GetProperty(property, BindingFlags.Public | BindingFlags.Static).SetValue(null, value);
    }
}
