using Xunit;

/// <summary>Job 1: the start to the main menu.</summary>
public class StartTests
{
    [Fact]
    public void NewUserStartsToTheMainMenuWithItsButtons()
    {
        using (var player = new Player())
        {
            string output = player.Play("frames 40", "screen");

            string screen = Player.LastScreen(output);
            Assert.StartsWith("scene MainMenu (level 0)", screen);
            Assert.Contains("menu MenuMain\n  button ButtonPlay at (112, 60) size 180x64 Up \"Play\"", screen);
            Assert.Contains("button ButtonOptions at (312, 60)", screen);
            Assert.Contains("button ButtonProfiles at (512, 60)", screen);
            // Leaderboards need Game Center, which an Android device does not have.
            Assert.Contains("button ButtonLeaderBoards at (912, 60) size 180x64 Locked", screen);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
