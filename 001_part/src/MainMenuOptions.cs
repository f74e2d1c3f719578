/*
 * Options menu with a robot hand; pressing Escape while it is active closes it and shows the main
 * menu.
 */
using UnityEngine;

public class MainMenuOptions : MenuCleanRobotHand {

    void Update()
    {
        if (myGUI.IsActiveMenu("OptionsMain") && Input.GetKeyDown(KeyCode.Escape))
        {
			myGUI.HideMenu("OptionsMain");
            myGUI.ShowMenu("MenuMain");
        }
    }
}
