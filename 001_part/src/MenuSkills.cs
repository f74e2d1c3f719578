/*
 * On Escape while MenuSkills is active, goes back to the screen that opened it, as named by the
 * static Preceeder that the skill buttons also read.
 */
using UnityEngine;

public sealed class MenuSkills: MenuCleanRobotHand
{

    public static MenuSkillsPreceeder Preceeder;
#region Input Implementation
    	
    
	void Update()
	{
		if(myGUI.IsActiveMenu("MenuSkills"))
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
                myGUI.HideMenu("MenuSkills");
                // Mission and Game go back to missions; anything else goes to planets.
                if(Preceeder == MenuSkillsPreceeder.Mission || Preceeder == MenuSkillsPreceeder.Game)
                    myGUI.ShowMenu("MenuMissions");
                else
                    myGUI.ShowMenu("MenuPlanets");
			}
		}
	}
    
#endregion
}
