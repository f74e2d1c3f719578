// The host's side of the services stand-ins (Resources, PlayerPrefs, sound, animation, GUI,
// SystemInfo): the settings a host or test gives them, what the code did with them, and the
// injection of GUI clicks and typed text. Part of the Host class of Host.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static partial class Host
    {
        private static string _resourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        private static string _deviceId;
        private static string _deviceModel;

        private static readonly List<string> PendingGuiClicks = new List<string>();

        #region Settings (kept by Reset)

        /// <summary>The folder Resources.Load reads; "Resources" beside the program unless set.</summary>
        public static string ResourcesPath
        {
            get { return _resourcesPath; }
            set { _resourcesPath = value; }
        }

        /// <summary>
        /// SystemInfo.deviceUniqueIdentifier; unless set, an id made from this machine's name (the
        /// same on every run).
        /// </summary>
        public static string DeviceId
        {
            get
            {
                if (_deviceId == null)
                {
                    using (SHA1 sha1 = SHA1.Create())
                    {
                        byte[] hash = sha1.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName));
                        _deviceId = Convert.ToHexString(hash).ToLowerInvariant();
                    }
                }
                return _deviceId;
            }
            set { _deviceId = value; }
        }

        /// <summary>SystemInfo.deviceModel; unless set, the machine's product name, or "PC" when it has none.</summary>
        public static string DeviceModel
        {
            get
            {
                if (_deviceModel == null)
                {
                    const string productName = "/sys/class/dmi/id/product_name";
                    string model = File.Exists(productName) ? File.ReadAllText(productName).Trim() : string.Empty;
                    _deviceModel = model.Length > 0 ? model : "PC";
                }
                return _deviceModel;
            }
            set { _deviceModel = value; }
        }

        /// <summary>SystemInfo.processorCount: the device's processors, 2 unless set.</summary>
        public static int ProcessorCount { get; set; } = 2;

        /// <summary>SystemInfo.systemMemorySize: the device's memory in megabytes, 1024 unless set.</summary>
        public static int SystemMemorySize { get; set; } = 1024;

        #endregion

        #region What the code did (cleared by Reset)

        /// <summary>The name of the object of each AudioSource.Play, in order.</summary>
        public static List<string> PlayedSounds { get; } = new List<string>();

        /// <summary>The clip of each Animation.Play and Blend (the object's name for Play()), in order.</summary>
        public static List<string> PlayedAnimations { get; } = new List<string>();

        /// <summary>
        /// What the last frame's OnGUI would have drawn, a line a control ("Box", "Label: text",
        /// "Button: text", "TextArea: text", "DrawTexture: name"); cleared before each frame's OnGUI.
        /// </summary>
        public static List<string> GuiLines { get; } = new List<string>();

        #endregion

        #region GUI input

        /// <summary>
        /// Text typed into the GUI control of that name (GUI.SetNextControlName): the next GUI.TextArea
        /// of that name returns it (cut to its maximum length) once, instead of its own text.
        /// </summary>
        public static Dictionary<string, string> GuiTextInput { get; } = new Dictionary<string, string>();

        /// <summary>A click on the GUILayout button of that text: the next such button drawn returns true once.</summary>
        public static void ClickGui(string text)
        {
            PendingGuiClicks.Add(text);
        }

        #endregion

        #region PlayerPrefs

        /// <summary>Makes PlayerPrefs forget its values in memory and read its file again on next use.</summary>
        public static void ReloadPlayerPrefs()
        {
            PlayerPrefs.Reload();
        }

        #endregion

        #region Engine internals: services

        internal static void AddGuiLine(string line)
        {
            GuiLines.Add(line);
        }

        internal static bool TakeGuiClick(string text)
        {
            return PendingGuiClicks.Remove(text);
        }

        internal static string TakeGuiTextInput(string controlName)
        {
            string text;
            if (controlName != null && GuiTextInput.TryGetValue(controlName, out text))
            {
                GuiTextInput.Remove(controlName);
                return text;
            }
            return null;
        }

        static partial void ServicesBeforeGUI()
        {
            GuiLines.Clear();
        }

        static partial void ServicesReset()
        {
            PlayedSounds.Clear();
            PlayedAnimations.Clear();
            GuiLines.Clear();
            PendingGuiClicks.Clear();
            GuiTextInput.Clear();
            PlayerPrefs.Reload();
        }

        #endregion
    }
}
