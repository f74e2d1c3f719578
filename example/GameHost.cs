using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Plays the host's part: sets up the device, registers the scenes, loads scene 0 and carries out
/// the typed commands that stand for the device (frames, taps, keys, alert answers).
/// </summary>
public static class GameHost
{
    /// <summary>Seconds of game time in one frame.</summary>
    public const float FrameTime = 1f / 30f;

    /// <summary>Frames a tap runs: the touch, then about a second for what it starts.</summary>
    public const int TapFrames = 32;

    /// <summary>Starts the device, with a screen of the given size, in scene 0 or in the named scene.</summary>
    public static void Start(string dataPath, RuntimePlatform platform, string scene = null, int screenWidth = 1024, int screenHeight = 768)
    {
        Host.Reset();
        // A desktop build keeps its save under the working folder's Temp (Persist.cs): the data
        // folder plays that folder.
        Directory.CreateDirectory(Path.Combine(dataPath, "Temp"));
        Directory.SetCurrentDirectory(dataPath);
        Host.PersistentDataPath = dataPath;
        Host.Platform = platform;
        Host.SetScreen(screenWidth, screenHeight);
        Scenes.Register();
        if (scene == null)
        {
            Application.LoadLevel(0);
        }
        else
        {
            Application.LoadLevel(scene);
        }
    }

    /// <summary>Runs one typed command; false once the program should end.</summary>
    public static bool Run(string line, TextWriter output)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        switch (words[0].ToLowerInvariant())
        {
            case "frames":
                Host.Frames(words.Length > 1 ? int.Parse(words[1], CultureInfo.InvariantCulture) : 1, FrameTime);
                break;
            case "tap":
                // Touch down in the next frame, up in the one after, then a second for what follows
                // (menus slide in and out in about half a second).
                Host.Tap(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                Host.Frames(TapFrames, FrameTime);
                break;
            case "key":
                Host.PressKey(words[1].ToLowerInvariant() == "menu" ? KeyCode.Menu : KeyCode.Escape);
                Host.Frames(2, FrameTime);
                break;
            case "alert":
                if (EtceteraManager.AnswerAlert(line.Trim().Substring(words[0].Length).Trim()))
                {
                    Host.Frames(2, FrameTime);
                }
                break;
            case "gui":
                Host.ClickGui(line.Trim().Substring(words[0].Length).Trim());
                Host.Frames(2, FrameTime);
                break;
            case "screen":
                ScreenReport.Print(output);
                break;
            case "quit":
                return false;
            default:
                output.WriteLine("unknown command: " + words[0] + " (frames N, tap X Y, key escape|menu, alert TEXT, gui TEXT, screen, quit)");
                break;
        }
        return !Host.QuitRequested;
    }
}
