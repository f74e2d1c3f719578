/*
 * Blinking button that hides its parent menu and opens MenuSkills.
 */
using UnityEngine;

public class ButtonSkillsMenu : BlinkingButton
{
    protected override void Action()
    {
        parentMenu.Hide();
        myGUI.ShowMenu("MenuSkills");
    }
}
