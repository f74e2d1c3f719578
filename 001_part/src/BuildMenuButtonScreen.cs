/*
 * Pause-menu button that captures a screenshot, loads it back as a texture onto a material and
 * opens the screen menu to show it. A press opens the menu at once if this pause's capture is
 * already loaded, or otherwise starts the capture coroutine unless one is running. The coroutine
 * deletes the old file, captures at end of frame, polls for the new file and loads it through
 * EtceteraManager, whose callbacks set the texture or show an alert. isActive is true only while
 * the game is paused.
 */
using UnityEngine;

using System.IO;
using System.Collections;

public class BuildMenuButtonScreen : ButtonBase
{
    public Material imageScreen;
    public GameObject LoadingTextbox;

    public string fileName = "screenshot.png";
    private Container loadingTextbox;

    private bool screenshotCaptured = false;

    private bool isCaptureInProgress = false;

    private bool isActive;

    public override void WakeUp_DontCallMeManually()
    {
        base.WakeUp_DontCallMeManually();

        EventManager.GamePause += onGamePause;
        EventManager.GameUnpause += onGameUnpause;
    }

    public override void Hibernate_DontCallMeManually()
    {
        base.Hibernate_DontCallMeManually();

        hideLoadingMessage();

        EventManager.GamePause -= onGamePause;
        EventManager.GameUnpause -= onGameUnpause;
    }

    private void onGamePause()
    {
        isActive = true;

        // Clearing this on every pause makes the next press take a fresh screenshot.
        screenshotCaptured = false;
        
        // A capture started earlier shows its loading box again on this pause.
        if(isCaptureInProgress)
        {
            showLoadingMessage();
        }
    }

    private void onGameUnpause()
    {
        isActive = false;

        hideLoadingMessage();
    }

    public void showLoadingMessage()
    {
        // The box is only created while paused and when none is already shown.
        if(loadingTextbox == null && isActive)
        {
            loadingTextbox = ObjectPool.Get(this.LoadingTextbox);
            loadingTextbox.WakeUp(new Vector3(Const.ScreenWidth * 0.5f, Const.ScreenHeight * 0.5f, 0.5f));
        }
    }

    public void hideLoadingMessage()
    {
        if(loadingTextbox != null)
        {
            loadingTextbox.ReturnToPool();
            loadingTextbox = null;
        }
    }

    protected override void Action()
    {
        myGUI.HideAllPauseMenus();
        myGUI.HUD.HidePauseLevelInfo();

        if (screenshotCaptured)
        {
            myGUI.ShowMenu("ScreenMenu");
        }
        else if (!isCaptureInProgress)
        {
            isCaptureInProgress = true;

            StartCoroutine(updateScreenshot(fileName));
        }
    }

    private IEnumerator updateScreenshot(string filename)
    {
        string screenShotPath = string.Empty;

        // On other platforms the path stays empty.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            screenShotPath = filename;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            screenShotPath = Application.persistentDataPath + "/" + filename;
        }

        // Deleting first makes the existence poll in takeScreenShot wait for the new file rather
        // than find the old one.
        deleteScreenshotFile(screenShotPath);

        yield return StartCoroutine(takeScreenShot(filename));

        yield return StartCoroutine(EtceteraManager.textureFromFileAtPath("file://" + screenShotPath, this.textureLoaded, this.textureLoadFailed));

        // Cleared after the load coroutine finishes, whether loading succeeded or failed.
        isCaptureInProgress = false;
    }

    private void deleteScreenshotFile(string theFileName)
    {
        if (File.Exists(theFileName))
        {
            FileInfo info = new FileInfo(theFileName);
            info.Delete();
        }
    }

    private IEnumerator takeScreenShot(string filename)
    {
        // Waiting for end of frame lets the frame finish rendering before it is captured.
        yield return new WaitForEndOfFrame();

        Application.CaptureScreenshot(filename);

        showLoadingMessage();

        // The editor writes the file under its bare name, as updateScreenshot expects.
        string path = Application.platform == RuntimePlatform.WindowsEditor ? filename : Application.persistentDataPath + "/" + filename;

        int frame = 0;

        // Gives up after 300 frames, about 5 seconds at 60 fps; the load is then attempted anyway.
        while (!File.Exists(path) && frame < 300)
        {
            yield return null;

            frame++;
        }
    }

    public void textureLoaded(Texture2D texture)
    {
        if (texture != null)
        {
            // The previous screenshot texture is destroyed before the swap, so replaced textures
            // are freed.
            if (imageScreen.mainTexture != null)
            {
                var oldtexture = imageScreen.mainTexture as Texture2D;
                imageScreen.mainTexture = null;
                Destroy(oldtexture);
            }

            imageScreen.mainTexture = texture;

            screenshotCaptured = true;

            hideLoadingMessage();

            // If the game was unpaused in the meantime, the texture is kept and shown on the next
            // press.
            if(isActive)
            {
                myGUI.ShowMenu("ScreenMenu");
            }
        }
    }

    public void textureLoadFailed(string error)
    {
        hideLoadingMessage();

        EtceteraBinding.showAlertWithTitleMessageAndButton(Strings.Get(2800), error, "OK");
    }
}
