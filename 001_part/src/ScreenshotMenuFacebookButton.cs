using System;
/// <summary>
/// Attach to a button in the screenshot menu to post it to Facebook.
/// </summary>
public class ScreenshotMenuFacebookButton : ButtonBase
{
    protected override void Action()
    {
        // Posts whatever text is current, including the player's edits.
        UtilityContainer.Instance.SocialManager.FacebookPostImage(MenuScreenshot.textToSend, Const.ScreenshotName, Strings.Get(530));
    }
}
