using System.Collections;
using UnityEngine;

/// <summary>
/// Menu options class.
/// </summary>
public sealed class MenuOptions : MenuCleanRobotHand
{
    /// <summary>
    /// Command specified by args parameter.
    /// </summary>
    public override void Command(Hashtable args)
    {
    }
    
    private void Update()
    {
        // Escape only acts while the sound panel is open, taking the player back to the main
        // options menu.
        if (myGUI.IsActiveMenu("OptionsSound") && Input.GetKeyDown(KeyCode.Escape))
        {
            myGUI.HideMenu("OptionsSound");
            myGUI.ShowMenu("OptionsMain");
        }
    }
}
