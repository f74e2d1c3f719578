// Stand-in for UnityEngine.PlayerPrefs: keyed int and string values (float too, in the file),
// kept in the file PlayerPrefs.xml under Application.persistentDataPath. The file is read on first
// use (and again when persistentDataPath changes) and written on every change, so the values
// survive a restart of the program.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace UnityEngine
{
    public sealed class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.xml";

        /// <summary>The values by key: boxed int, float or string.</summary>
        private static Dictionary<string, object> _values;

        /// <summary>The file the values were read from.</summary>
        private static string _loadedFile;

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
            {
                Save();
            }
        }

        /// <summary>The int stored under the key; 0 when there is none or it is not an int.</summary>
        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        /// <summary>The int stored under the key; the default when there is none or it is not an int.</summary>
        public static int GetInt(string key, int defaultValue)
        {
            object value;
            if (Values.TryGetValue(key, out value) && value is int)
            {
                return (int)value;
            }
            return defaultValue;
        }

        /// <summary>Stores an int under the key, replacing any value of any type.</summary>
        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        /// <summary>Stores a string under the key, replacing any value of any type.</summary>
        public static void SetString(string key, string value)
        {
            Values[key] = value ?? string.Empty;
            Save();
        }

        /// <summary>Forgets the values in memory; the next use reads the file again.</summary>
        internal static void Reload()
        {
            _values = null;
            _loadedFile = null;
        }

        private static string CurrentFile
        {
            get { return Path.Combine(Application.persistentDataPath ?? string.Empty, FileName); }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                string file = CurrentFile;
                if (_values == null || file != _loadedFile)
                {
                    _values = Read(file);
                    _loadedFile = file;
                }
                return _values;
            }
        }

        private static Dictionary<string, object> Read(string file)
        {
            var values = new Dictionary<string, object>();
            if (!File.Exists(file))
            {
                return values;
            }

            var document = new XmlDocument();
            document.Load(file);
            foreach (XmlElement element in document.DocumentElement.SelectNodes("pref"))
            {
                string key = element.GetAttribute("name");
                string text = element.InnerText;
                switch (element.GetAttribute("type"))
                {
                    case "int":
                        values[key] = int.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    case "float":
                        values[key] = float.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    default:
                        values[key] = text;
                        break;
                }
            }
            return values;
        }

        private static void Save()
        {
            string directory = Path.GetDirectoryName(_loadedFile);
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }

            var settings = new XmlWriterSettings { Indent = true };
            using (XmlWriter writer = XmlWriter.Create(_loadedFile, settings))
            {
                writer.WriteStartElement("PlayerPrefs");
                foreach (KeyValuePair<string, object> pair in _values)
                {
                    writer.WriteStartElement("pref");
                    writer.WriteAttributeString("name", pair.Key);
                    if (pair.Value is int)
                    {
                        writer.WriteAttributeString("type", "int");
                        writer.WriteString(((int)pair.Value).ToString(CultureInfo.InvariantCulture));
                    }
                    else if (pair.Value is float)
                    {
                        writer.WriteAttributeString("type", "float");
                        writer.WriteString(((float)pair.Value).ToString("R", CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        writer.WriteAttributeString("type", "string");
                        writer.WriteString((string)pair.Value);
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }
    }
}
