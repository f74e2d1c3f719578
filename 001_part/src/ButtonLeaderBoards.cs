/*
 * Leaderboard button that opens the game center dialog; on Android it drops its icon and locks
 * itself after wake-up.
 */
using UnityEngine;

public class ButtonLeaderBoards : ButtonBase 
{
    public override void WakeUp_DontCallMeManually()
    {
        base.WakeUp_DontCallMeManually();
        if (Application.platform == RuntimePlatform.Android)
        {
            // Clears the icon reference and returns the pooled icon so a locked button shows no
            // icon.
            IconImageObject = null;

            if (buttonIcon != null)
            {
                buttonIcon.ReturnToPool();
                buttonIcon = null;
            }

            State = ButtonState.Locked;
        }
    }

    protected override void Action()
    {
        InnerGameCenterManager.ShowGameCenterDialog();
    }
}
