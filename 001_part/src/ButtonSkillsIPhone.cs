/*
 * Saves, plays the speech, fades the background and checks achievements, then hides MenuSkills and
 * returns at once to the screen named by MenuSkills.Preceeder.
 */
using UnityEngine;

public class ButtonSkillsIPhone:ButtonBase
{
    protected override void Action ()
    {
        Persist.Save(false);
        SoundManager.instance.speech.Play(SoundTrack.Menu_SkillsImproved);
        myGUI.FadeBackground(0.0f);
        
        GamePlay.CheckSkillAchievements();

        myGUI.HideMenu("MenuSkills");
        // There is no delay here as in ButtonSkillsDone; any other Preceeder value only hides the
        // menu.
        switch (MenuSkills.Preceeder)
        {
            case MenuSkillsPreceeder.Mission:
                myGUI.Command(iTween.Hash("ActivateMenu", "MenuMissions", "PlanetType", GamePlay.LastSelectedPlanet));
                break;
            case MenuSkillsPreceeder.Game:
                myGUI.ShowMenu("MenuMissions");
                break;
            case MenuSkillsPreceeder.Planet:
                myGUI.ShowMenu("MenuPlanets");
                break;
            default:
                break;
        }
    }
}
