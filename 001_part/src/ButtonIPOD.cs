/*
 * Hides the pause menus and opens the device media picker; if device music is then playing, the
 * game's background, effects and speech volumes are muted.
 */
using System;
using UnityEngine;

public class ButtonIPOD : ButtonBase
{
    protected override void Action()
    {
        myGUI.HideAllPauseMenus();
        myGUI.HUD.HidePauseLevelInfo();
        MediaPlayerBinding.showMediaPicker();
        
        if (!MediaPlayerBinding.isiPodMusicPlaying())
            return;
        SoundManager.instance.background.SetVolume(0);
        SoundManager.instance.fx.SetVolume(0);
        SoundManager.instance.speech.SetVolume(0);
    }
}
