using System.Text;
using Xunit;

/// <summary>Job 11: the cross-promotion banner from the promo server, and Game Center.</summary>
public class PromoTests
{
    [Fact]
    public void BannerFromThePromoServerIsShownAndOpensItsLink()
    {
        using (var server = new LocalServer())
        using (var player = new Player())
        {
            server.Files["/tools/bunner.php"] = Encoding.UTF8.GetBytes("<bunner><show>1</show><source>" + server.Address
                + "/banner.png</source><url>http://promo.example/game</url><x>-1</x><y>-1</y></bunner>");
            // A 200x80 image: the PNG signature and header.
            server.Files["/banner.png"] = new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 200, 0, 0, 0, 80, 8, 2, 0, 0, 0 };
            player.PointFixedHostsAt(server.Address);

            // The banner shows the next time the main menu is shown (Play, then Back), after its delay.
            string output = player.Play("frames 40", "tap 112 60", "tap 112 60", "frames 100", "screen", "tap 184 260");

            Assert.Contains("button ButtonBunny at (184, 260) size 200x80 Up", Player.LastScreen(output));
            Assert.Contains("OpenURL: http://promo.example/game", output);
        }
    }

    [Fact]
    public void GameCenterOnIPhoneShowsTheLeaderboardAndTakesAnEarnedAchievement()
    {
        using (var player = new Player())
        {
            // Leaderboards on the main menu, then the first mission won well within the MissionTime achievement's 300 s.
            string output = player.PlayWith("--platform IPhonePlayer", Player.Steps("frames 40", "tap 912 60", "tap 112 60", "tap 512 384", "tap 912 60",
                "frames 30", Player.BuildTwoMiniguns, "frames 2700"));

            Assert.Contains("GameCenterBinding.authenticateLocalPlayer: signed in", output);
            Assert.Contains("GameCenterBinding.showLeaderboard", output);
            Assert.Contains("GameCenterBinding.reportAchievement: grp.MissionTime 100%", output);
        }
    }
}
