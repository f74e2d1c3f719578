/*
 * Returns from graphics options to the main options menu, either when pressed or on Escape while
 * the graphics options menu is active.
 */
using UnityEngine;

public class OptionsGraphicsBack : ButtonBase
{

    protected override void Action()
    {
        parentMenu.Hide();
        
        myGUI.ShowMenu("OptionsMain");
    }
    
    void Update()
    {
        if (myGUI.IsActiveMenu("OptionsGraphics") && Input.GetKeyDown(KeyCode.Escape))
        {
            myGUI.HideMenu("OptionsGraphics");
            myGUI.ShowMenu("OptionsMain");
        }
    }
}
