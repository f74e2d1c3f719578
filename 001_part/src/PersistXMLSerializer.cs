/*
 * Writes and reads objects as XML files named from their type and an index, inside a Data folder
 * under the persistent data path. Save creates the folder when needed and overwrites the file,
 * logging failures only in debug builds. Load returns null when reading or parsing fails and then
 * deletes that file, so the next load does not find it. The path and name are kept in static
 * fields set on each call.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public class PersistXMLSerializer
{
    private const string _postFixBackup = "BAK";

    private static string _filePath = string.Empty;
    private static string _fileName = string.Empty;
    private static string _localFolder = "Data";

    public static void Save<T>(T obj)
    {
        // Without an index, files use index 0.
        Save(obj, 0);
    }

    public static void Save<T>(T obj, int index)
    {
        try
        {
            _filePath = GenerateFilePath();

            if (!Directory.Exists(_filePath))
            {
                Directory.CreateDirectory(_filePath);
            }

            // The name is the full type name plus the index, e.g. index 0 gives the type name
            // followed by "0.xml".
            _fileName = Path.Combine(_filePath, GenerateFileName(typeof(T).ToString(), index));

            var serializer = new XmlSerializer(typeof(T));

            using (var textWriter = new StreamWriter(_fileName, false))
            {
                serializer.Serialize(textWriter, obj);

                textWriter.Flush();
                textWriter.Close();
            }
        }
        catch
        {
            if (Debug.isDebugBuild)
                Debug.Log("Saving XML failed...");
        }
    }


    public static T Load<T>() where T : class, new()
    {
        return Load<T>(0);
    }

    public static T Load<T>(int index) where T : class, new()
    {
        _filePath = GenerateFilePath();
        _fileName = Path.Combine(_filePath, GenerateFileName(typeof(T).ToString(), index));

        var loadedData = LoadXML<T>(_fileName);

        if (loadedData == null)
        {
            // This log is written in every build, unlike the one in Save.
            Debug.Log("Error load actually file");
            if (File.Exists(_fileName))
            {
                File.Delete(_fileName);
            }
        }

        return loadedData;
    }

    private static T LoadXML<T>(string fileName) where T : class, new()
    {
        try
        {
            var serializer = new XmlSerializer(typeof(T));
            
            // The false argument turns off byte-order-mark encoding detection.
            using (var textReader = new StreamReader(fileName, false))
            using (var xmlReader = XmlReader.Create(textReader, new XmlReaderSettings { XmlResolver = null }))
            {
                // With XmlResolver set to null, external resources referenced by the document are
                // not resolved.
                return (T)serializer.Deserialize(xmlReader);
            }
        }
        catch (Exception)
        {
            Debug.Log("Failed direct loading file!");
            return null;
        }
    }

    private static string GenerateFilePath()
    {
        return Application.persistentDataPath + "/" + _localFolder;
    }

    private static string GenerateFileName(string typeName, int index)
    {
        return typeName + index.ToString(CultureInfo.InvariantCulture) + ".xml";
    }
    
    private static string GenerateBackupFileName(string typeName, int index)
    {
        return typeName + index.ToString(CultureInfo.InvariantCulture) + _postFixBackup + ".xml";
    }
}
