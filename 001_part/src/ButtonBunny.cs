/*
 * Opens the bunny manager's redirect address through the platform URL handler when pressed.
 */
using UnityEngine;

public class ButtonBunny : ButtonBase {

	protected override void Action ()
	{
	    Application.OpenURL(UtilityContainer.Instance.BunnyManager.RedirectURL);
	}
}
