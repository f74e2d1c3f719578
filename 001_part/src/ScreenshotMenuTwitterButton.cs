using System;
/// <summary>
/// Attach to a button in the screenshot menu to post it to Twitter.
/// </summary>
public class ScreenshotMenuTwitterButton : ButtonBase
{
    protected override void Action()
    {
        // Uses the same shared text and screenshot as the Facebook button.
        UtilityContainer.Instance.SocialManager.TwitterPostImage(MenuScreenshot.textToSend, Const.ScreenshotName, Strings.Get(530));
    }
}
