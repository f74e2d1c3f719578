/*
 * Finishes skill editing. It saves progress, plays the skills-improved speech, fades the
 * background and checks skill achievements at once. After one second it hides the parent menu and
 * returns to the screen recorded in MenuSkills.Preceeder.
 */
using UnityEngine;
using System.Collections;

public  class ButtonSkillsDone:ButtonBase
{
    bool _actionTriggered;

    public override void WakeUp_DontCallMeManually ()
    {
        _actionTriggered = false;
        base.WakeUp_DontCallMeManually();    
    }
    
	#region implemented abstract members of ButtonBase
	protected override void Action ()
    {
        // Blocks a second press during that second, which would save again and start a second
        // return; WakeUp clears it.
        if (_actionTriggered)
            return;
        _actionTriggered = true;

        Persist.Save(false);
        SoundManager.instance.speech.Play(SoundTrack.Menu_SkillsImproved);
        myGUI.FadeBackground(0.0f);

        StartCoroutine(ShowMenu());

        GamePlay.CheckSkillAchievements();
	}

    IEnumerator ShowMenu()
    {
        yield return new WaitForSeconds(1f);

        parentMenu.Hide();
        // Mission reactivates missions for the last selected planet, Game shows missions, and
        // Planet shows planets.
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
	#endregion
}
