using System.IO;
using Xunit;

/// <summary>Jobs 8 and 11: sharing a screenshot, cross-promotion and links.</summary>
public class ShareTests
{
    [Fact]
    public void ScreenshotSharedToTwitterPostsTheGamesTextWithTheImage()
    {
        using (var player = new Player())
        {
            // Win, then Share on the end menu and Twitter on the screenshot menu.
            string output = player.Play(Player.Steps(Player.ToFirstMission, Player.BuildTwoMiniguns, "frames 2700",
                "tap 572 134", "tap 512 104", "screen"));

            string image = Path.Combine(player.DataPath, "screenshot.png");
            Assert.Contains("Twitter status: \"I scored 865 points defending my planets!\", image " + image, output);
            Assert.True(File.Exists(image));
            Assert.Contains("alert \"\" \"Thank you for sharing!\" buttons: Ok", Player.LastScreen(output));
        }
    }
}
