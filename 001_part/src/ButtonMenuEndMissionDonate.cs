/*
 * A button that logs a line, hides every menu and opens MenuDonate.
 */
using UnityEngine;


public class ButtonMenuEndMissionDonate : ButtonBase {
    protected override void Action() {
        Debug.Log("Call MenuDonate");
        myGUI.HideAllMenus();
        myGUI.ShowMenu("MenuDonate");
    }
}
