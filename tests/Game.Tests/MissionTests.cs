/*
 * End-to-end checks of a running mission. Each test starts the game program through Player, takes
 * a new user to the first mission with ToFirstMission, and asserts on the printed screens.
 */
using Xunit;

/// <summary>Jobs 5 and 6: playing and pausing a mission.</summary>
public class MissionTests
{
    [Fact]
    public void BuiltTurretCostsItsPriceAndTheNextCostsMore()
    {
        using (var player = new Player())
        {
            // The minigun, a free build place, then OK.
            string output = player.Play(Player.Steps(Player.ToFirstMission, "tap 55 580", "tap 406 406", "tap 160 280", "screen"));

            // The mission starts at $500, so $400 left means the minigun cost 100, and its button
            // now asks $110 for the next one.
            string screen = Player.LastScreen(output);
            Assert.Contains("text \"$400\" at (220, 670)", screen);
            Assert.Contains("button BuildMenuButtonItem_minigun at (55, 580) size 90x90 Up \"Minigun / $110\"", screen);
        }
    }

    [Fact]
    public void PauseStopsTheGameTimeAndResumeRestartsIt()
    {
        using (var player = new Player())
        {
            string paused = player.Play(Player.Steps(Player.ToFirstMission, "tap 885 660", "screen", "frames 60", "screen", "tap 885 660", "screen"));

            // Splitting on the scene header leaves each screen as a piece that starts with its
            // time field. The last three pieces are the paused screen, the one after 60 more
            // frames, and the one after the resume; time stays at 5.6 until the resume.
            string[] screens = paused.Split(new[] { "\nscene Map01Green (level 2), " }, System.StringSplitOptions.None);
            Assert.StartsWith("time 5.6, timeScale 0", screens[screens.Length - 3]);
            Assert.Contains("menu LevelInfoMenu", screens[screens.Length - 3]);
            Assert.StartsWith("time 5.6, timeScale 0", screens[screens.Length - 2]);
            Assert.StartsWith("time 6.6, timeScale 1", screens[screens.Length - 1]);
            Assert.Contains("Game_Pause", paused);
            Assert.Contains("Game_Unpause", paused);
        }
    }
}
