/*
 * Logs a more-games analytics event and opens a store search link when pressed.
 */
using UnityEngine;

public class MoreGamesButton : BlinkingButton
{

    protected override void Action()
    {
        GlobalStats.Log(FlurryEvents.MoreGames, "placeToShow", "MenuEndMission", "link", "renbeMex");
        Application.OpenURL("market://search?q=i-Free+Innovations+Games");
    }

}
