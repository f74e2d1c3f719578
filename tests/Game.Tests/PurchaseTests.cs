/*
 * End-to-end checks that every way to pay or unlock is refused and leaves the game usable. Each
 * test runs the game program through Player, choosing the platform by option where the store
 * differs. It reads the screens before and after the refusal's alert is dismissed. The offerwall
 * test points the fixed hosts at a LocalServer so the connection check gets an answer; the others
 * leave them on a closed port. The last two tests start on a scene named with --scene.
 */
using System.IO;
using Xunit;

/// <summary>Job 4: buying planets and donations, always refused here.</summary>
public class PurchaseTests
{
    /// <summary>
    /// One case per platform, each paired with the refusal alert that platform's store gives.
    /// </summary>
    [Theory]
    [InlineData("--platform Android", "alert \"Error\" \"Something goes wrong...\" buttons: Ok")]
    [InlineData("--platform IPhonePlayer", "alert \"Error\" \"Cannot connect to the store: no payment was made\" buttons: Ok")]
    [InlineData("--platform WindowsPlayer", "alert \"Error\" \"Sorry, but you can't make payments from this device at the moment\" buttons: Ok")]
    public void BuyingALockedPlanetIsRefusedAndTheGameGoesOn(string platform, string refusal)
    {
        using (var player = new Player())
        {
            // Buy all planets on the main menu, then Buy on the red planet's card; the store answers within 3 s.
            string output = player.PlayWith(platform, "frames 40", "tap 172 420", "tap 200 340", "frames 100", "screen", "alert Ok", "screen");

            // After splitting on the MainMenu header, the second-last piece is the screen with the
            // alert and the last one is the screen after Ok. The game is stopped (timeScale 0)
            // while the alert is up and runs again after it.
            string[] screens = output.Split(new[] { "\nscene MainMenu (level 0), " }, System.StringSplitOptions.None);
            string refused = screens[screens.Length - 2];
            Assert.Contains("timeScale 0", refused);
            Assert.Contains(refusal, refused);
            string after = screens[screens.Length - 1];
            Assert.Contains("timeScale 1", after);
            // The Buy button is still Up and PlayerPrefs.xml has no RedPlanet entry, so nothing
            // was unlocked.
            Assert.Contains("button PlanetStatusBuy at (200, 340) size 200x50 Up \"Buy\"", after);
            Assert.DoesNotContain("RedPlanet", File.ReadAllText(Path.Combine(player.DataPath, "PlayerPrefs.xml")));
        }
    }

    [Fact]
    public void FreeUnlockThroughTheOfferwallFailsAndThePlanetStaysLocked()
    {
        using (var server = new LocalServer())
        using (var player = new Player())
        {
            // The game checks its connection on a fixed host: a local server answers for it.
            player.PointFixedHostsAt(server.Address);

            // Buy all planets on the main menu, then Free on the red planet's card.
            string output = player.Play("frames 40", "tap 172 420", "tap 200 275", "screen", "alert Ok", "screen");

            // The offer wall finds no offers, the user is told about the free offer, and after Ok
            // the not-completed alert shows with Free still on offer.
            Assert.Contains("SPUnlock: offer wall for RED_PLANET (): no offers", output);
            Assert.Contains("alert \"Free offer\"", output);
            Assert.Contains("alert \"Offer not completed\" \"The offer was not completed. Try again later.\" buttons: Ok", Player.LastScreen(output));
            Assert.Contains("button PlanetStatusFree at (200, 275) size 200x50 Up", Player.LastScreen(output));
        }
    }

    [Fact]
    public void DonationIsRefusedAndBackLeadsIntoTheMission()
    {
        using (var player = new Player())
        {
            // Buy stars on the planets menu and Back; win the first mission, Donate on the end menu, Small donation.
            string output = player.Play(Player.Steps("frames 40", "tap 112 60", "tap 5 590", "tap 842 284", "tap 512 384", "tap 912 60", "frames 30",
                Player.BuildTwoMiniguns, "frames 2700", "tap 692 134", "tap 182 284", "frames 100", "screen", "alert Ok", "tap 842 284", "screen"));

            // td.donate_2 is the product behind the Small donation that was tapped.
            Assert.Contains("(td.donate_2) refused", output);
            string[] screens = output.Split(new[] { "\nscene Map01Green (level 2), " }, System.StringSplitOptions.None);
            Assert.Contains("alert \"Error\" \"Something goes wrong...\" buttons: Ok", screens[screens.Length - 2]);
            // Back after the refusal returns to the end menu, not the donate menu, and the 3 skill
            // points won stay saved.
            Assert.Contains("menu MenuEndMission", screens[screens.Length - 1]);
            Assert.DoesNotContain("menu MenuDonate", screens[screens.Length - 1]);
            Assert.Contains("SkillPoints : 3 : System.Int32", File.ReadAllText(Path.Combine(player.DataPath, "Persist_1.dat")));
        }
    }

    [Fact]
    public void StartOptionOpensNoMission()
    {
        using (var player = new Player())
        {
            // --scene Map01Red does not open that mission: no screen of it is printed within 2
            // frames.
            Assert.DoesNotContain("scene Map01Red", player.PlayWith("--scene Map01Red", "frames 2", "screen"));
        }
    }

    [Fact]
    public void PaymentPluginsTestScreenCallsThePlugin()
    {
        using (var player = new Player())
        {
            // The gui command presses the test scene's OnGUI button with that text. The screen
            // then lists the other buttons and a label with the call's result.
            string output = player.PlayWith("--scene MonetizationTest", "frames 2", "gui 1a. FindNearestTariff", "screen");

            Assert.Contains("gui Button: 2a. GoogleAppInPay", Player.LastScreen(output));
            Assert.Contains("gui Label: FindNearestTariff result: 99, USD, 0000", Player.LastScreen(output));
        }
    }
}
