/*
 * A retry button that first closes the pause menus and the HUD level info. Outside the end-mission
 * menu it shows MenuRestart; inside it, it restarts the level at once.
 */
using UnityEngine;

public class ButtonMenuEndMissionRetry : BlinkingButton {

    protected override void Action() {
        myGUI.HideAllPauseMenus();
        myGUI.HUD.HidePauseLevelInfo();

        if (!myGUI.IsActiveMenu("MenuEndMission")) {
            myGUI.ShowMenu("MenuRestart");            
        }
        else{
            // Only the end-mission path logs this event. Its string array alternates field names
            // and values, and the level reloads afterwards.
            GlobalStats.Log(FlurryEvents.Game_Retry,
                            new string[] {
                                    "Planet", Main.GetCurrentPlanet().ToString(),
                                    "Level", Main.GetCurrentLevel(),
                                    "Money", GamePlay.Money.ToString(),
                                    "Tech", GamePlay.Tech.ToString(),
                                    "Lives", GamePlay.Lives.ToString()
                            });                        
            Main.ReloadCurrentLevel();
        }        
    }
}
