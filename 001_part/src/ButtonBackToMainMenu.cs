/*
 * A back button that closes the active menu and opens the one above it. Menus are tested in a
 * fixed order and only the first match acts. Nothing happens while the content-unlocked or
 * load-game menu is active.
 */
using UnityEngine;

public class ButtonBackToMainMenu : ButtonBase {
    protected override void Action() {

        if (myGUI.IsActiveMenu("MenuContentUnlocked")) {
            return;
        }

        if (myGUI.IsActiveMenu("MenuLoadGame")) {
            return;
        }

        //Missions
        if (myGUI.IsActiveMenu("MenuMissions")) {
            myGUI.HideMenu("MenuMissions");
            myGUI.ShowMenu("MenuPlanets");
        }
        //Missions
       
        //Planets
        else if (myGUI.IsActiveMenu("MenuPlanets") && !myGUI.IsActiveMenu("MenuMissions")) {
            // Planets and Credits both return to MenuMain with a 0.7 background fade.
            parentMenu.Hide();
            
            myGUI.ShowMenu("MenuMain");
            myGUI.FadeBackground(0.7f);
            
        }
        //Planets

        //Credits
        else if (myGUI.IsActiveMenu("MenuCredits")) {
            parentMenu.Hide();
            myGUI.ShowMenu("MenuMain");
            myGUI.FadeBackground(0.7f);

        }
        //Credits

        //OptionsMain
        else if (myGUI.IsActiveMenu("MenuGameSlots")) {
            // The game-slots screen steps back to OptionsMain.
            myGUI.HideMenu("MenuGameSlots");
            myGUI.ShowMenu("OptionsMain");
        }
        //OptionsMain

        //OptionsSound
        else if (myGUI.IsActiveMenu("OptionsSound")) {
            myGUI.HideMenu("OptionsSound");
            // OptionsMain reopens only when the current level name contains "menu" in any letter
            // case; elsewhere the sound options simply close.
            if (Main.GetCurrentLevel().ToLower().Contains("menu")) {
                myGUI.ShowMenu("OptionsMain");
            }
        }
        //OptionsSound
    }
}
