using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Job 9: spending skill points.</summary>
public class SkillsTests
{
    [Fact]
    public void SpentPointIsDroppedOnCancelAndKeptOnDoneAfterARestart()
    {
        using (var player = new Player())
        {
            string save = Path.Combine(player.DataPath, "Persist_1.dat");
            // A won mission gives three skill points; Menu on the end menu opens the skills.
            string cancelled = player.Play(Player.Steps(Player.ToFirstMission, Player.BuildTwoMiniguns, "frames 2700",
                "tap 452 134", "frames 30", "tap 169 599", "screen", "tap 392 59"));
            Assert.Contains("button SkillLamp at (71, 518) size 20x16 Down", Player.LastScreen(cancelled));
            Assert.Contains("SkillPoints : 3 : System.Int32", File.ReadAllText(save));
            Assert.Contains("Skill_DamageKinetic : 0 : System.Int32", File.ReadAllText(save));

            // Play, Skills on the planet menu, the first skill up, Done.
            player.Play("frames 40", "tap 112 60", "tap 312 60", "tap 169 599", "tap 232 59", "frames 30");
            Assert.Contains("SkillPoints : 2 : System.Int32", File.ReadAllText(save));
            Assert.Contains("Skill_DamageKinetic : 1 : System.Int32", File.ReadAllText(save));

            string restarted = player.Play("frames 40", "tap 112 60", "tap 312 60", "screen");
            Assert.Contains("menu MenuSkills", Player.LastScreen(restarted));
            Assert.Contains("button SkillLamp at (71, 518) size 20x16 Down", Player.LastScreen(restarted));
        }
    }

    [Fact]
    public void IPhoneSkillsShownAgainRightAfterBackShowTheirContentOnce()
    {
        using (var player = new Player())
        {
            // Play, Skills, Android's back, and Skills again before the hidden content goes back.
            string output = player.PlayWith("--device 960x640@326", "frames 40", "tap 93 50", "tap 260 50", "key escape", "frames 5", "tap 260 50", "screen");

            string screen = Player.LastScreen(output);
            Assert.Contains("menu MenuSkills\n", screen);
            Assert.Single(Regex.Matches(screen, "button SkillsDone "));
        }
    }
}
