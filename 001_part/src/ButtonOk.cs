/*
 * Pressing this button shows the skills help menu.
 */
using UnityEngine;

public class ButtonOk:ButtonBase
{
    protected override void Action()
    {
        myGUI.ShowMenu("MenuSkillsHelp");
    }
}
