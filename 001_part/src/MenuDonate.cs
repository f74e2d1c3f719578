using System.Collections;
using UnityEngine;

/// <summary>
/// The donate menu. Precursor records where it was opened from; Escape goes back there: to the
/// planets menu, or into the mission (its end screen once the mission is over, else the build
/// menu).
/// </summary>
public class MenuDonate : MenuBase
{
    public enum PrecursorType
    {
        GamePaused,
        Planets
    }

    public static PrecursorType Precursor;

    private void Update()
    {
        if (IsActive && Input.GetKeyDown(KeyCode.Escape))
        {
            Back();
        }
    }

    private static void Back()
    {
        myGUI.HideMenu("MenuDonate");
        if (Precursor == PrecursorType.Planets)
        {
            myGUI.ShowMenu("MenuPlanets");
        }
        else if (GamePlay.State == GameState.Win || GamePlay.State == GameState.Loose)
        {
            myGUI.ShowMenu("MenuEndMission");
        }
        else
        {
            myGUI.ShowMenu("MenuBuildTurret");
        }
    }

    public override void Command(Hashtable args)
    {
    }
}
