/*
 * Language options menu with a robot hand; Escape while it is active returns to the main options
 * menu, and Command ignores its arguments.
 */
using System.Collections;
using UnityEngine;

public class OptionsLanguage : MenuCleanRobotHand 
{
    public override void Command(Hashtable args)
    {
    }
    
    void Update()
    {
        if (myGUI.IsActiveMenu("OptionsLanguage") && Input.GetKeyDown(KeyCode.Escape))
        {
            myGUI.HideMenu("OptionsLanguage");
            myGUI.ShowMenu("OptionsMain");
        }
    }
}
