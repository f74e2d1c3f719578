/*
 * Hides the pause menus and level info, then toggles the tutorial help screen.
 */
using System;
using UnityEngine;

public class ButtonHelp : ButtonBase
{
    protected override void Action()
    {   
        myGUI.HideAllPauseMenus();
        myGUI.HUD.HidePauseLevelInfo();
        GamePlay.GameTutorial.SwitchHelpScreen();
    }
}
