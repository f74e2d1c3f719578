/*
 * Language button that switches the game language, saves it, and reloads the main menu level once
 * saving finishes. The button for the language already in use is locked.
 */
using UnityEngine;

public class ButtonLang : ButtonBase 
{
	[SerializeField]
	private Lang _language = Lang.EN;
	
	/// <summary>
	/// Locking happens after the base wake-up so it overrides whatever state the base set.
	/// </summary>
	public override void WakeUp_DontCallMeManually()
	{
	    base.WakeUp_DontCallMeManually();
	    if (Strings.Language == _language)
	    {
	        State = ButtonState.Locked;
	    }
	}

	protected override void Action()
	{
		Strings.Language = _language;
		Persist.SetValue<string>(SavedParam.Lang, Strings.Language.ToString());
		// Both handlers are subscribed before Save, so the language is written again just before
		// this save and the main menu level loads once it completes.
		EventManager.onBeforeSave += delegate
			                             	{
			                             		Persist.SetValue<string>(SavedParam.Lang, Strings.Language.ToString());
			                             	};
        EventManager.onAfterSave += delegate
                                           {
                                               Main.LoadLevel("MainMenu");
                                           };
		Persist.Save(false);
	}
}
