// Stand-in for EtceteraBinding and EtceteraManager of the Prime31 Etcetera plug-in (native alerts,
// review prompt, web page, loading a texture from a file). Alerts are printed and kept open until
// the host answers one with EtceteraManager.AnswerAlert.
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class EtceteraBinding
{
    /// <summary>
    /// Title of the alert on screen; null when none is open.
    /// </summary>
    public static string AlertTitle { get; private set; }

    /// <summary>
    /// Message of the alert on screen; null when none is open.
    /// </summary>
    public static string AlertMessage { get; private set; }

    /// <summary>
    /// Button texts of the alert on screen; null when none is open.
    /// </summary>
    public static string[] AlertButtons { get; private set; }

    public static void showAlertWithTitleMessageAndButton(string title, string message, string buttonTitle)
    {
        ShowAlert(title, message, new string[] { buttonTitle });
    }

    public static void showAlertWithTitleMessageAndButtons(string title, string message, string cancelButtonTitle, string otherButtonTitle)
    {
        ShowAlert(title, message, new string[] { cancelButtonTitle, otherButtonTitle });
    }

    /// <summary>
    /// The review prompt is the plug-in's own dialog: it reports no button to the game.
    /// </summary>
    public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, string iTunesUrl)
    {
        Debug.Log(string.Format("EtceteraBinding.askForReview ({0} launches, {1} h first, {2} h between): {3} | {4} | {5}",
            launchesUntilPrompt, hoursUntilFirstPrompt, hoursBetweenPrompts, title, message, iTunesUrl));
    }

    public static void showWebPage(string title, string url, bool showControls)
    {
        Debug.Log("EtceteraBinding.showWebPage: " + title + " | " + url);
    }

    /// <summary>
    /// A new alert covers the one on screen; the answer goes to the newest.
    /// </summary>
    private static void ShowAlert(string title, string message, string[] buttons)
    {
        AlertTitle = title;
        AlertMessage = message;
        AlertButtons = buttons;
        Debug.Log("Alert: " + title + " | " + message + " | [" + string.Join("] [", buttons) + "]");
    }

    internal static void CloseAlert()
    {
        AlertTitle = null;
        AlertMessage = null;
        AlertButtons = null;
    }
}

public class EtceteraManager : MonoBehaviour
{
    /// <summary>
    /// Raised with the text of the button the user pressed on an alert.
    /// </summary>
    public static event Action<string> alertButtonClicked;

    /// <summary>
    /// Host hook: the user presses the alert button with this text. Closes the open alert and
    /// raises alertButtonClicked with the text, as the plug-in does; false, and nothing changes,
    /// when no open alert has that button.
    /// </summary>
    public static bool AnswerAlert(string buttonText)
    {
        if (EtceteraBinding.AlertButtons == null || Array.IndexOf(EtceteraBinding.AlertButtons, buttonText) < 0)
        {
            Debug.Log("No open alert has the button " + buttonText);
            return false;
        }
        Debug.Log("Alert answered: " + buttonText);
        EtceteraBinding.CloseAlert();
        if (alertButtonClicked != null)
        {
            alertButtonClicked(buttonText);
        }
        return true;
    }

    /// <summary>
    /// Loads the image file at filePath ("file://" URL or plain path) and hands a texture of its
    /// size to del, a frame later; errorDel gets the error when the file cannot be read.
    /// </summary>
    public static IEnumerator textureFromFileAtPath(string filePath, Action<Texture2D> del, Action<string> errorDel)
    {
        yield return null;

        string path = filePath.StartsWith("file://") ? filePath.Substring("file://".Length) : filePath;
        if (!File.Exists(path))
        {
            errorDel("Couldn't open file " + path);
            yield break;
        }

        // Sized as the PNG or JPEG image in the file; other data gives an 8x8 placeholder, as
        // WWW.texture does for an image it cannot decode.
        Texture2D texture = Texture2D.FromImageBytes(File.ReadAllBytes(path));
        if (texture == null)
        {
            texture = new Texture2D(8, 8);
        }
        texture.name = Path.GetFileName(path);
        del(texture);
    }
}
