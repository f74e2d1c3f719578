using System.IO;
using Xunit;

/// <summary>Job 4: buying planets, always refused here.</summary>
public class PurchaseTests
{
    [Theory]
    [InlineData("--platform Android", "alert \"Error\" \"Something goes wrong...\" buttons: Ok")]
    [InlineData("--platform WindowsPlayer", "alert \"Error\" \"Sorry, but you can't make payments from this device at the moment\" buttons: Ok")]
    public void BuyingALockedPlanetIsRefusedAndTheGameGoesOn(string platform, string refusal)
    {
        using (var player = new Player())
        {
            // Buy all planets on the main menu, then Buy on the red planet's card; the store answers within 3 s.
            string output = player.PlayWith(platform, "frames 40", "tap 172 420", "tap 200 340", "frames 100", "screen", "alert Ok", "screen");

            string[] screens = output.Split(new[] { "\nscene MainMenu (level 0), " }, System.StringSplitOptions.None);
            string refused = screens[screens.Length - 2];
            Assert.Contains("timeScale 0", refused);
            Assert.Contains(refusal, refused);
            string after = screens[screens.Length - 1];
            Assert.Contains("timeScale 1", after);
            Assert.Contains("button PlanetStatusBuy at (200, 340) size 200x50 Up \"Buy\"", after);
            Assert.DoesNotContain("RedPlanet", File.ReadAllText(Path.Combine(player.DataPath, "PlayerPrefs.xml")));
        }
    }
}
