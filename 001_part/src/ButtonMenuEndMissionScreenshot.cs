/*
 * Sets a public static flag to true, then swaps the parent menu for ScreenMenu. Nothing in this
 * class sets the flag back.
 */
using UnityEngine;


public class ButtonMenuEndMissionScreenshot : ButtonBase {
    public static bool ShowMenuEndMission = false;

    protected override void Action() {
        ShowMenuEndMission = true;
        parentMenu.Hide();
        myGUI.ShowMenu("ScreenMenu");
    }
}
