// Stand-in for UnityEngine.Application: scene loading between the scenes the host registered,
// and the device facts and actions the host controls (data folder, platform, language, URLs, quit,
// screenshots).
using System;
using System.IO;

namespace UnityEngine
{
    public sealed class Application
    {
        /// <summary>A blank 1x1 PNG image, what a screenshot holds here.</summary>
        private const string BlankPng = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGNgYGAAAAAEAAH2FzhVAAAAAElFTkSuQmCC";

        /// <summary>The build index of the scene loaded last.</summary>
        public static int loadedLevel
        {
            get { return Host.LoadedLevel; }
        }

        public static string loadedLevelName
        {
            get { return Host.LoadedLevelName; }
        }

        /// <summary>The folder the host set (Host.PersistentDataPath), created if missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(Host.PersistentDataPath);
                return Host.PersistentDataPath;
            }
        }

        public static RuntimePlatform platform
        {
            get { return Host.Platform; }
        }

        public static SystemLanguage systemLanguage
        {
            get { return Host.SystemLanguage; }
        }

        /// <summary>Loads the scene with that build index at the start of the next frame.</summary>
        public static void LoadLevel(int index)
        {
            Host.RequestLevel(index, index.ToString());
        }

        /// <summary>Loads the scene with that name at the start of the next frame.</summary>
        public static void LoadLevel(string name)
        {
            Host.RequestLevel(name);
        }

        /// <summary>Logs the URL and records it in Host.OpenedUrls.</summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
            Host.OpenedUrls.Add(url);
        }

        /// <summary>Sets Host.QuitRequested.</summary>
        public static void Quit()
        {
            Host.QuitRequested = true;
        }

        /// <summary>Writes a blank placeholder PNG to persistentDataPath/filename.</summary>
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Convert.FromBase64String(BlankPng));
        }
    }
}
