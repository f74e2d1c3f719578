/*
 * Pause toggle whose pressed look follows the game's pause events rather than its own clicks.
 * Action only asks GamePlay to switch pause during the Game state. The GamePause and GameUnpause
 * handlers then set the button Down or Up and move the pause menu, which PostWakeUp finds by its
 * tag and keeps in a static field.
 */
using System;
using UnityEngine;

public sealed class BuildMenuButtonPause : ButtonBase
{
    public static Light lightGameMode;

    private float lightIntensity;

    public static GameObject menuPause;

    /// <summary>
    /// Pausing puts the menu at this y, and unpausing puts it at -2 times it: 39 and -78.
    /// </summary>
    private float deltaYPosition = 39.0f;

    public static GameObject imageStringPause;

    private DateTime dispDate;

    public string screenShotPath;

    public override void WakeUp_DontCallMeManually()
    {
        base.WakeUp_DontCallMeManually();
        EventManager.GamePause += onGamePause;
        EventManager.GameUnpause += onGameUnpause;
    }

    public override void Hibernate_DontCallMeManually()
    {
        EventManager.GamePause -= onGamePause;
        EventManager.GameUnpause -= onGameUnpause;
        base.Hibernate_DontCallMeManually();
    }

    protected override void PostWakeUp()
    {
        menuPause = GameObject.FindWithTag("MenuPause");
    }

    #region User interaction

    protected override void Action()
    {
        if (GamePlay.State == GameState.Game)
        {
            GamePlay.SwitchPause();
        }
    }

    #endregion

    #region Pause-unpause

    private void onGamePause()
    {
        // Events outside the Game state leave both the button and the menu where they are.
        if (GamePlay.State == GameState.Game)
        {
            if (menuPause != null && menuPause.transform != null)
            {
                menuPause.transform.position = new Vector3(menuPause.transform.position.x, deltaYPosition, 0.0f);
            }

            this.State = ButtonState.Down;
        }
    }

    private void onGameUnpause()
    {
        if (GamePlay.State == GameState.Game)
        {
            this.State = ButtonState.Up;

            if (menuPause != null && menuPause.transform != null)
            {
                menuPause.transform.position = new Vector3(menuPause.transform.position.x, -2 * deltaYPosition, 0.0f);
            }
        }
    }

    #endregion
}
