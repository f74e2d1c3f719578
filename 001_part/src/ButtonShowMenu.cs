/*
 * Hides its own menu without the appear animation, then shows the menu named in the inspector
 * after a set delay.
 */
using System.Collections;

public class ButtonShowMenu : ButtonBase
{
    public string menu = string.Empty;
    public float delay = 0;

    protected override void Action()
    {
        // An empty menu name makes the button do nothing.
        if (menu.Length > 0)
        {
            this.parentMenu.animateAppear = false;
            parentMenu.Hide();
            StartCoroutine(ShowMenu(menu, delay));
        }
    }

    /// <summary>
    /// Runs as a coroutine so the new menu appears the given number of seconds after the hide, e.g.
    /// 0.5 seconds later.
    /// </summary>
    private IEnumerator ShowMenu(string menuname, float currentdelay)
    {
        if (delay >= 0)
        {
            yield return new UnityEngine.WaitForSeconds(currentdelay);
        }
        myGUI.ShowMenu(menuname);
    }
}
