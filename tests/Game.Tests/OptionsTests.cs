/*
 * End-to-end checks of the options menus. Each test runs the game program through Player, taps
 * through Options, and then runs it again on the same data folder to see the choice kept. Taps are
 * screen positions, so the menu layout is part of what is tested, along with the files the
 * settings land in: Persist_1.dat and PlayerPrefs.xml.
 */
using Xunit;

/// <summary>Job 10: the options for sound, graphics and language.</summary>
public class OptionsTests
{
    [Fact]
    public void VolumeChangeIsAppliedAndKeptAfterARestart()
    {
        using (var player = new Player())
        {
            // Options, Sound, the effects volume up twice, OK.
            string changed = player.Play("frames 40", "tap 312 60", "tap 242 509", "tap 642 494", "tap 642 494", "screen", "tap 372 194", "frames 60");
            // Each tap on the plus raises the effects volume by 10 points, so two taps take it
            // from 50 % to 70 %.
            Assert.Contains("text \"70 %\" at (409, 429)", Player.LastScreen(changed));

            string restarted = player.Play("frames 40", "tap 312 60", "tap 242 509", "screen");
            Assert.Contains("text \"70 %\" at (409, 429)", Player.LastScreen(restarted));
            // The other volume row, at y 229, is still at 50 %, so only the effects volume
            // changed.
            Assert.Contains("text \"50 %\" at (409, 229)", Player.LastScreen(restarted));

            // Up to the top lamp: full volume, shown again when the sound options reopen.
            string loudest = player.Play("frames 40", "tap 312 60", "tap 242 509", "tap 642 494", "tap 642 494", "tap 642 494", "tap 372 194", "frames 60",
                "tap 312 60", "tap 242 509", "screen");
            // Three more taps from 70 % reach 100 %.
            Assert.Contains("text \"100 %\" at (409, 429)", Player.LastScreen(loudest));
            // The slot file stores the volume as a fraction, so 100 % is saved as 1.
            Assert.Contains("FxVolume : 1 : System.Single", System.IO.File.ReadAllText(System.IO.Path.Combine(player.DataPath, "Persist_1.dat")));
        }
    }

    [Fact]
    public void LanguageSwitchChangesTheTextsAndIsKeptAfterARestart()
    {
        using (var player = new Player())
        {
            // Options, Language, Russian.
            string switched = player.Play("frames 40", "tap 312 60", "tap 242 399", "tap 242 374", "frames 60", "screen");
            Assert.Contains("button ButtonPlay at (112, 60) size 180x64 Up \"Играть\"", Player.LastScreen(switched));

            string restarted = player.Play("frames 40", "screen");
            // After a run with no taps the Options label is also in Russian, so the language
            // choice was read back from the data folder.
            Assert.Contains("button ButtonOptions at (312, 60) size 180x64 Up \"Настройки\"", Player.LastScreen(restarted));
        }
    }

    [Fact]
    public void GraphicsChoiceIsStoredAndUnlocksTheOther()
    {
        using (var player = new Player())
        {
            // Options, Graphics, Normal.
            string output = player.Play("frames 40", "tap 312 60", "tap 242 454", "tap 242 344", "screen");

            string screen = Player.LastScreen(output);
            // The chosen Normal button is Locked and High is back Up, so the current choice can't
            // be picked again; PlayerPrefs.xml records it as IsLightVersion 0.
            Assert.Contains("button GraphicsHigh at (242, 399) size 260x46 Up", screen);
            Assert.Contains("button GraphicsNormal at (242, 344) size 260x46 Locked", screen);
            Assert.Contains("<pref name=\"IsLightVersion\" type=\"int\">0</pref>", System.IO.File.ReadAllText(System.IO.Path.Combine(player.DataPath, "PlayerPrefs.xml")));
        }
    }
}
