/*
 * End-to-end checks of save slots and mission progress. Each test runs the game program through
 * Player on a fresh data folder, sometimes seeded first with a slot file, its backup or
 * PlayerPrefs.xml. It then asserts on the printed screens and the files left behind. A second Play
 * inside the same using block shares the folder, so it acts as a restart that must read back what
 * the first run saved. Save files hold `key : value : type` entries separated by ` ; `.
 */
using System.IO;
using Xunit;

/// <summary>Jobs 2, 3 and 7: save slots and progress, choosing a mission, the end of a mission.</summary>
public class ProgressTests
{
    [Fact]
    public void WonMissionIsSavedInTheSlotAndReadBackAfterARestart()
    {
        using (var player = new Player())
        {
            // 2700 frames after two miniguns are built are enough for the first mission to end in
            // victory.
            string won = player.Play(Player.Steps(Player.ToFirstMission, Player.BuildTwoMiniguns, "frames 2700", "screen"));
            Assert.Contains("text \"Victory!\"", Player.LastScreen(won));
            Assert.Contains("text \"Favorite tower\" at (112, 439)", Player.LastScreen(won));
            Assert.Contains("text \"Minigun\" at (402, 439)", Player.LastScreen(won));
            string save = File.ReadAllText(Path.Combine(player.DataPath, "Persist_1.dat"));
            // Slot 1 now holds the mission's 3 stars and 3 skill points.
            Assert.Contains("Progress_Planet1Green_1_Stars : 3 : System.Int32", save);
            Assert.Contains("SkillPoints : 3 : System.Int32", save);

            string restarted = player.Play("frames 40", "tap 112 60", "screen", "tap 512 384", "screen");

            // Cutting off the last screen and taking the last one of what remains gives the screen
            // before it, the planets menu, with 3 of 66 stars.
            string planets = Player.LastScreen(restarted.Substring(0, restarted.LastIndexOf("\nscene ")));
            Assert.Contains("text \"3/66\"", planets);
            // The mission menu opens on the mission after the one won, in the middle of the screen.
            Assert.Contains("text \"River Crossing Mission 2 of 6", Player.LastScreen(restarted));
            Assert.Contains("Target: survive all waves\" at (542, 334)", Player.LastScreen(restarted));
        }
    }

    [Fact]
    public void NewUserChoosesTheGreenPlanetsFirstMissionAndItLoads()
    {
        using (var player = new Player())
        {
            string output = player.Play(Player.Steps(Player.ToFirstMission, "screen"));

            string screen = Player.LastScreen(output);
            // A new user lands on Map01Green, loaded as level 2, with the build menu and the
            // starting $500.
            Assert.StartsWith("scene Map01Green (level 2)", screen);
            Assert.Contains("menu MenuBuildTurret", screen);
            Assert.Contains("text \"$500\"", screen);
        }
    }

    [Fact]
    public void LockedPlanetsMissionOpensThePurchaseMenuAndLoadsNothing()
    {
        using (var player = new Player())
        {
            // A returning user with nine stars: enough for the red planet's first mission, which is not bought.
            Directory.CreateDirectory(player.DataPath);
            File.WriteAllText(Path.Combine(player.DataPath, "Persist_1.dat"),
                "Progress_Planet1Green_1_Stars : 3 : System.Int32 ; Progress_Planet1Green_2_Stars : 3 : System.Int32 ; Progress_Planet1Green_3_Stars : 3 : System.Int32\n");

            // The logged planet choice is Planet2Red, yet the game stays on MainMenu with
            // MenuPurchase shown, and Loader never appears in the output.
            string output = player.Play("frames 40", "tap 112 60", "tap 724 384", "tap 512 384", "tap 912 60", "screen");

            Assert.Contains("MainMenu_SelectLevel_SelectPlanet Planet=Planet2Red", output);
            string screen = Player.LastScreen(output);
            Assert.StartsWith("scene MainMenu (level 0)", screen);
            Assert.Contains("menu MenuPurchase", screen);
            Assert.DoesNotContain("Loader", output);
        }
    }

    [Fact]
    public void BrokenSaveFallsBackToItsBackupAndAChosenSlotWithoutFilesIsSavedInto()
    {
        using (var player = new Player())
        {
            // The slot file breaks off after its first entry; its backup holds two missions' stars.
            Directory.CreateDirectory(player.DataPath);
            // The second entry's value x can't be read as an Int32, so the file breaks after its
            // first entry.
            File.WriteAllText(Path.Combine(player.DataPath, "Persist_1.dat"),
                "Progress_Planet1Green_1_Stars : 3 : System.Int32 ; SkillPoints : x : System.Int32\n");
            File.WriteAllText(Path.Combine(player.DataPath, "Persist_1.dat.BAK"),
                "Progress_Planet1Green_1_Stars : 3 : System.Int32 ; Progress_Planet1Green_2_Stars : 3 : System.Int32\n");

            string output = player.Play("frames 40", "tap 112 60", "screen");

            // 6/66 is the backup's two missions at 3 stars each, so the backup was read in place
            // of the slot file, and no exception was printed.
            Assert.Contains("text \"6/66\"", Player.LastScreen(output));
            Assert.DoesNotContain("Exception", output);
        }
        using (var player = new Player())
        {
            // The device remembers slot 2, and there is no save file yet.
            Directory.CreateDirectory(player.DataPath);
            File.WriteAllText(Path.Combine(player.DataPath, "PlayerPrefs.xml"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<PlayerPrefs>\n  <pref name=\"Slot\" type=\"int\">2</pref>\n</PlayerPrefs>\n");

            // Play, the green planet, Back: leaving the missions saves.
            player.Play("frames 40", "tap 112 60", "tap 512 384", "tap 112 60");

            // Only Persist_2.dat exists: the slot remembered in PlayerPrefs.xml picks the file
            // name, and slot 1's file is never created.
            Assert.True(File.Exists(Path.Combine(player.DataPath, "Persist_2.dat")));
            Assert.False(File.Exists(Path.Combine(player.DataPath, "Persist_1.dat")));
        }
    }

    [Fact]
    public void WonMissionOffersTheNextOneAndALostOneSavesNoProgress()
    {
        using (var player = new Player())
        {
            string won = player.Play(Player.Steps(Player.ToFirstMission, Player.BuildTwoMiniguns, "frames 2700", "tap 212 134", "frames 30", "screen"));
            // Continue on the end menu loads the next mission, Map02Green, as level 3.
            Assert.StartsWith("scene Map02Green (level 3)", Player.LastScreen(won));
        }
        using (var player = new Player())
        {
            // No tower: the waves break the gate and the units that get through cost every life.
            string lost = player.Play(Player.Steps(Player.ToFirstMission, "frames 2500", "screen"));

            string screen = Player.LastScreen(lost);
            Assert.Contains("menu MenuEndMission", screen);
            Assert.Contains("text \"Defeat\"", screen);
            Assert.DoesNotContain("button ButtonContinue", screen);
            // The lives counter shows 0 at the end of the lost mission.
            Assert.Contains("text \"0\" at (80, 670)", screen);
            string save = File.ReadAllText(Path.Combine(player.DataPath, "Persist_1.dat"));
            // The loss still writes the slot file, but with no stars for the mission and 0 skill
            // points.
            Assert.DoesNotContain("Progress_Planet1Green_1_Stars : 3", save);
            Assert.Contains("SkillPoints : 0 : System.Int32", save);
        }
    }
}
