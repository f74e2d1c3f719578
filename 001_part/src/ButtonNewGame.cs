/*
 * Starts a new game by setting the new-game flag, then hides the current menu and shows planet
 * selection.
 */
using System;
using UnityEngine;
using Random = System.Random;
using Object = UnityEngine.Object;

public sealed class ButtonNewGame : ButtonBase
{  
    
	protected override void Action()
	{
        GamePlay.IsNewGame = true;
        parentMenu.Hide();
        myGUI.ShowMenu("MenuPlanets");
	}    
}
