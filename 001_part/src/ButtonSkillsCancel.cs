/*
 * Hides its parent menu, shows the planet and mission menus, then activates missions for the last
 * selected planet.
 */
using UnityEngine;

public  class ButtonSkillsCancel:ButtonBase
{
	#region implemented abstract members of ButtonBase
	protected override void Action ()
    {
        parentMenu.Hide();
        myGUI.ShowMenu("MenuPlanets");
        myGUI.ShowMenu("MenuMissions");
        myGUI.Command(iTween.Hash("ActivateMenu", "MenuMissions", "PlanetType", GamePlay.LastSelectedPlanet));
	}
	#endregion
    
    
	
}
