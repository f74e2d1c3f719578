/*
 * Button that hides its parent menu and opens MenuGameSlots.
 */
using UnityEngine;

public class ButtonSlots : ButtonBase {

    protected override void Action() {
        parentMenu.Hide();
        myGUI.ShowMenu("MenuGameSlots");        
    }
}
