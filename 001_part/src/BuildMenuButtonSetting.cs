/*
 * Hides the pause menus and level info, then opens the sound settings menu.
 */
using System;
using UnityEngine;

public class BuildMenuButtonSetting : ButtonBase
{
    protected override void Action()
    {
        myGUI.HideAllPauseMenus();
        myGUI.HUD.HidePauseLevelInfo();
        myGUI.ShowMenu("MenuSoundGame");
    }
}
