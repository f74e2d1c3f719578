/*
 * A button that hides the menu named ScreenMenu when pressed.
 */
using UnityEngine;

public class ScreenMenuButtonBack : ButtonBase
{	
	protected override void Action()
	{	
		myGUI.HideMenu("ScreenMenu");
	}
}
