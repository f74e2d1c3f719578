/*
 * Blinking play button that opens the load-game menu when a saved map name exists, and otherwise
 * fades the background and goes straight to planet selection.
 */
using UnityEngine;

public sealed class ButtonPlay : BlinkingButton 
{	
	protected override void Action()
	{		
		parentMenu.Hide();
		string mapName = Persist.GetValue<string>(SavedParam.MapName.ToString());
		if (!string.IsNullOrEmpty(mapName))
		{
			myGUI.ShowMenu("MenuLoadGame");
		}
		else
        {
            myGUI.FadeBackground(0f, 2f);
			myGUI.ShowMenu("MenuPlanets");
		}
	}
}
