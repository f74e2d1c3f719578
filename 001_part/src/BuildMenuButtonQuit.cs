/*
 * Hides the pause menus and level info, then opens the quit menu.
 */
using System;
using UnityEngine;

public class BuildMenuButtonQuit : ButtonBase
{
    protected override void Action()
    {
        myGUI.HideAllPauseMenus();
        myGUI.HUD.HidePauseLevelInfo();
        myGUI.ShowMenu("MenuQuit");
    }
}
