using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Tutorial of a mission, on the tutorial prefab GamePlay takes from the pool. Each tutorial event
/// shows its settings message once per save slot (kept in Persist as "Tutorial_&lt;event&gt;") as a
/// HUD message at the object it concerns; HelpScreen is the help overlay the help buttons switch.
/// </summary>
public class TutorialController : MonoBehaviour
{
    private const string KeyPrefix = "Tutorial_";

    public GameObject HelpScreen;

    private float _lockedUntil;

    /// <summary>
    /// Shows the event's message after the delay, unless it was shown before or the tutorial is
    /// locked.
    /// </summary>
    public void ShowTutorial(TutorialEvents tutorialEvent, Container target, Vector3 offset, float delay)
    {
        string key = KeyPrefix + tutorialEvent;
        if (Persist.HasKey(key) || Time.realtimeSinceStartup < _lockedUntil)
        {
            return;
        }
        Persist.SetValue<bool>(key, true);
        StartCoroutine(ShowMessage(tutorialEvent, target.myTransform.position + offset, delay));
    }

    /// <summary>
    /// Lets every tutorial message show again.
    /// </summary>
    public void ResetTutorial()
    {
        foreach (TutorialEvents tutorialEvent in Enum.GetValues(typeof(TutorialEvents)))
        {
            Persist.DeleteKey(KeyPrefix + tutorialEvent);
        }
    }

    /// <summary>
    /// Ignores ShowTutorial for the given seconds of real time.
    /// </summary>
    public void Lock(float seconds)
    {
        _lockedUntil = Time.realtimeSinceStartup + seconds;
    }

    public void SwitchHelpScreen()
    {
        HelpScreen.SetActiveRecursively(!HelpScreen.activeSelf);
    }

    public void HideHelpScreen()
    {
        HelpScreen.SetActiveRecursively(false);
    }

    private IEnumerator ShowMessage(TutorialEvents tutorialEvent, Vector3 position, float delay)
    {
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }
        int stringId = GameSettings.settings.parsed_tutorial_list[tutorialEvent].message_string_id;
        myGUI.HUD.ShowPopupStringMessage(Strings.Get(stringId), position, Const.yellow);
    }
}
