using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Game settings read once from the Resources XML (missions, difficulties, buildings, units, skills,
/// achievements, tutorials, hints, build tasks and system values).
/// </summary>
public static class GameSettings
{
    /// <summary>
    /// Resources path of the settings file, without extension (001_part/Resources/GameSettings.xml).
    /// </summary>
    private const string SettingsResourceName = "GameSettings";

    public static bool Initialized;

    public static XmlFileSystemSettings settings;

    /// <summary>
    /// Reads and indexes the settings on the first call; Main.Update waits until Initialized is set.
    /// </summary>
    public static void initialize(Main main)
    {
        if (Initialized)
        {
            return;
        }

        TextAsset asset = (TextAsset)Resources.Load(SettingsResourceName, typeof(TextAsset));
        XmlSerializer serializer = new XmlSerializer(typeof(XmlFileSystemSettings));
        using (StringReader reader = new StringReader(asset.text))
        {
            settings = (XmlFileSystemSettings)serializer.Deserialize(reader);
        }
        settings.parse();

        Initialized = true;
    }
}
