/*
 * A blinking button that starts its blink when woken. When pressed, it records which screen it
 * came from and then opens only the donate menu.
 */
using UnityEngine;

public class ButtonByuStars : BlinkingButton {

    override public void WakeUp_DontCallMeManually() {
        base.WakeUp_DontCallMeManually();

        Blinker.Blink(Time.realtimeSinceStartup);
    }

    override protected void Action() {
        // The active menu is read here, before HideAllMenus runs on the next line.
        MenuDonate.Precursor = myGUI.IsActiveMenu("MenuPlanets") ? MenuDonate.PrecursorType.Planets : MenuDonate.PrecursorType.GamePaused;
        myGUI.HideAllMenus();
        myGUI.ShowMenu("MenuDonate");
    }
}
