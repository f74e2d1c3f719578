/*
 * Chooses the graphics setting from the hardware: it stores 1 in the light-version preference when
 * there is more than one processor and over 500 MB of memory, and 0 otherwise, then notifies
 * listeners.
 */
using UnityEngine;

public class OptionsGraphicsAuto : ButtonBase
{
    protected override void Action()
    {
        var couldDrawLightVersion = SystemInfo.processorCount > 1 &&
                                    SystemInfo.systemMemorySize > 500;
        PlayerPrefs.SetInt(SavedParam.IsLightVersion.ToString(), couldDrawLightVersion ? 1 : 0);
        if (EventManager.onGraphicsChanged != null)
            EventManager.onGraphicsChanged();
    }
}
