/*
 * Steps the volume lamps of its sibling group. It finds the last ButtonLampSound child of the
 * parent that is in the Down state. It then presses the lamp one above or one below that one, or
 * the list's first lamp for Mute. The pressed lamp sets the volume itself.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sound button.
/// </summary>
public class ButtonSound : ButtonBase
{
    /// <summary>
    /// Sound button type.
    /// </summary>
    public enum ButtonSoundType
    {
        Increse,
        Reduce,
        Mute
    }

    /// <summary>
    /// Type of this instance.
    /// </summary>
    public ButtonSoundType ButtonType;

    /// <summary>
    /// Action of this instance.
    /// </summary>
    protected override void Action()
    {
        var index = 0;
        var btnLampSoundList = new List<ButtonLampSound>(myTransform.parent.GetComponentsInChildren<ButtonLampSound>());
        // FindLastIndex returns -1 when no lamp is down, and Increse then treats that as 0 and
        // presses lamp 1.
        var soundVolume = btnLampSoundList.FindLastIndex(x => x.State == ButtonState.Down);
        
        if (ButtonType == ButtonSoundType.Increse)
        {
            if (soundVolume >= btnLampSoundList.Count - 1)
            {
                return;
            }
            
            if (soundVolume < 0)
            {
                soundVolume = 0;
            }

            index = soundVolume + 1;
        }

        if (ButtonType == ButtonSoundType.Reduce)
        {
            // At the first lamp, or with none down, Reduce has nothing below to press and returns.
            if (soundVolume < 1)
            {
                return;
            }
            
            index = soundVolume - 1;
        }

        if (ButtonType == ButtonSoundType.Mute)
        {
            index = 0;
        }

        btnLampSoundList[index].Press();
    }
}
