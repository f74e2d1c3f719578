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

    [Fact]
    public void MailsGoToTheDevicesMailProgramWithTheirTextsEscaped()
    {
        using (var player = new Player())
        {
            // Off Android, Mail on the pause bar subscribes to the news; after a win, Share, then Invite a friend.
            string output = player.PlayWith("--platform WindowsPlayer", Player.Steps(Player.ToFirstMission, "tap 885 660", "tap 700 39", "screen", "alert Ok",
                "tap 885 660", Player.BuildTwoMiniguns, "frames 2700", "tap 572 134", "tap 662 104"));

            Assert.Contains("OpenURL: mailto:totaldefense@publisher.example?subject=News%20subscription&body=Please%20send%20me%20the%20news%20of%20the%20game.", output);
            Assert.Contains("alert \"\" \"Thank you for subscribing!\" buttons: Ok", output);
            Assert.Contains("OpenURL: mailto:?subject=Invite%20a%20friend&body=Join%20me%20in%20the%20game%20and%20defend%20the%20planets%3A%20http%3A%2F%2Flinks.example%2Fdownload", output);
        }
    }
}
