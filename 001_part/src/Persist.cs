using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
///     Persistent storage of game values in save slot files
/// </summary>
public static class Persist 
{
    // Seperator for values in the persisted output string
    // do not change the letter of the case or there will be issues
    // with files persisted using old values.
    private const string PARAMETERS_SEPERATOR = ";";
    /// <summary>
    /// Keys and values are escaped against both separators before writing, so a value may itself
    /// hold ":" or ";".
    /// </summary>
    private const string KEY_VALUE_SEPERATOR = ":";

    // hashtable to store all persisted values
    private static readonly Hashtable PersistHashtable;

    // serialized data
    private static string _serializedOutput = string.Empty;
    private static string _serializedInput = string.Empty;

    private static string _actualFileName = string.Empty;
    private static readonly string DefaultFileName;

    public static bool FileExists = false;
    private const string BackupPostfix = ".BAK";

    /// <summary>
    /// Null means no slot was chosen yet; GetActualFileName then picks the newest slot file.
    /// </summary>
    private static PersistSlot? ActualPersistSlot { get; set; }

    public static bool LoadedAtLeastOneTime { get; set; }

    /// <summary>
    /// Picks save files by base name and extension; the result is the earliest write time among
    /// them, and the current time when there are none.
    /// </summary>
    public static DateTime OldestSavedFileCreationDate
    {
        get
        {
            var files = new List<string>(Directory.GetFiles(Path.GetDirectoryName(DefaultFileName))).FindAll(x => x.Contains(Path.GetFileNameWithoutExtension(DefaultFileName)) 
                && x.EndsWith(Path.GetExtension(DefaultFileName)));

            var times = new List<DateTime>();
            foreach (var file in files)
            {
                times.Add(File.GetLastWriteTime(file));
            }
            times.Sort();
            return times.Count > 0 ? times[0] : DateTime.Now;
        }
    }

    /// <summary>
    ///     Static constructor for class
    /// </summary>
    static Persist()
    {
        DefaultFileName = Application.persistentDataPath + "/Persist.dat";
        if (Application.platform == RuntimePlatform.WindowsEditor 
            || Application.platform == RuntimePlatform.WindowsPlayer
            || Application.platform == RuntimePlatform.OSXEditor
            || Application.platform == RuntimePlatform.OSXPlayer)
            DefaultFileName = "Temp/Persist.dat";
        LoadedAtLeastOneTime = false;

        PersistHashtable = new Hashtable(Const.PersistCapacity);
    }

    /// <summary>
    /// Clears the in-memory table first, so keys from the previous slot never survive a slot
    /// switch. The side XML container is reloaded before the slot file is read.
    /// </summary>
    public static void LoadActualPersistSlot(PersistSlot? persistSlot)
    {
        PersistHashtable.Clear();
        FileExists = false;
        if (EventManager.onBeforeLoad != null)
        {
            EventManager.onBeforeLoad();
        }

        // выгрузка разрушаемых объектов
        var destructableParts = PersistXMLSerializer.Load<DestructablePartsSaveContainer>();
        // A missing or unreadable XML file keeps the current container instance rather than
        // setting it to null.
        if (destructableParts != null)
        {
            DestructablePartsSaveContainer.Instance = destructableParts;
        }

        ActualPersistSlot = persistSlot;

        _actualFileName = GetActualFileName();

        // Falls back to the backup copy, from an empty table, when the primary file fails to read.
        // When only the backup is there, a failing backup is ignored, leaving the table partly
        // filled or empty.
        if (File.Exists(_actualFileName))
        {
            try
            {
                LoadFromPrimary();
            }
            catch
            {
                PersistHashtable.Clear();
                LoadFromBackup();
            }

            FileExists = true;
        }
        else if (File.Exists(_actualFileName + BackupPostfix))
        {
            try
            {
                LoadFromBackup();
            }
            catch
            {
                
            }

            FileExists = true;
        }

        LoadedAtLeastOneTime = true;

        if (EventManager.onAfterLoad != null)
        {
            EventManager.onAfterLoad();
        }
    }

    private static void LoadFromPrimary()
    {
        using (var input = new StreamReader(_actualFileName))
        {
            // The whole table is stored on one line, so only the first line is read.
            _serializedInput = input.ReadLine().Trim();
            Deserialize();
        }
    }

    private static void LoadFromBackup()
    {
        using (var input = new StreamReader(_actualFileName + BackupPostfix))
        {
            _serializedInput = input.ReadLine().Trim();
            Deserialize();
        }
    }

    /// <summary>
    ///     Check if hashtable contain persisted value wiht specified key
    /// </summary>
    /// <param name="key">Key of persisted value</param>
    /// <returns>True if PersistHashtable contains the key</returns>
    public static bool HasKey(string key)
    {
        return PersistHashtable.ContainsKey(key);
    }

    /// <summary>
    ///     Check if hashtable contain persisted value wiht specified key
    ///     In new method uses for SavedParam
    /// </summary>
    /// <param name="key">Key of persisted value</param>
    /// <returns>True in ifPersistHashtable contain current key</returns>
    public static bool HasKey(SavedParam key)
    {
        return HasKey(key.ToString());
    }

    /// <summary>
    ///     Set, persisted value
    /// </summary>
    /// <typeparam name="T">Any basic C# type</typeparam>
    /// <param name="key">Can be any key</param>
    /// <param name="value">Persisted value</param>
    public static void SetValue<T>(string key, T value)
    {
        // The Hashtable indexer would also add a missing key; the branch keeps both paths
        // explicit.
        if(HasKey(key))
            PersistHashtable[key] = value;
        else
            PersistHashtable.Add(key, value);
    }

    /// <summary>
    ///     Set, persisted value
    /// </summary>
    /// <typeparam name="T">Any basic C# type</typeparam>
    /// <param name="key">Can be any key</param>
    /// <param name="value">Persisted value</param>
    public static void SetValue<T>(SavedParam key, T value)
    {
        SetValue(key.ToString(), value);
    }

    /// <summary>
    ///     Get the persisted value with specified key
    /// </summary>
    /// <typeparam name="T">Any basic C# type</typeparam>
    /// <param name="key">Can be any key</param>
    /// <returns>Value if key available</returns>
    public static T GetValue<T>(string key)
    {
        // Unboxes with a direct cast, so the stored type must match T exactly; an int stored under
        // a key read as float throws.
        if (PersistHashtable.ContainsKey(key))
            return (T)PersistHashtable[key];

        return default(T);
    }

    public static T GetValue<T>(SavedParam key)
    {
        return GetValue<T>(key.ToString());
    }

    /// <summary>
    ///     Get the persisted value with specified key
    /// </summary>
    /// <typeparam name="T">Any basic C# type</typeparam>
    /// <param name="key">Can be any key</param>
    /// <param name="defaultValue">Default value if key not available, will be created</param>
    /// <returns></returns>
    public static T GetValue<T>(string key, T defaultValue)
    {
        if (PersistHashtable.ContainsKey(key))
            return (T)PersistHashtable[key];

        // The default is stored as well, so the next Save writes it to the file.
        PersistHashtable.Add(key, defaultValue);
        return defaultValue;
    }

    /// <summary>
    ///     Delete stored persisted data
    /// </summary>
    /// <param name="key">Can be any key</param>
    public static void DeleteKey(string key)
    {
        PersistHashtable.Remove(key);
    }

    public static void DeleteAll()
    {
        PersistHashtable.Clear();
    }

    /// <summary>
    /// Copies the current slot file over the previous backup before each save, so the backup always
    /// holds the last good write.
    /// </summary>
    public static void CreateBackup()
    {
        if (!File.Exists(_actualFileName))
        {
            return;
        }

        File.Copy(_actualFileName, _actualFileName + BackupPostfix, true);
    }

    public static void Save()
    {
        Save(true, true);
    }

    public static void Save(bool rewrite)
    {
        Save(rewrite, true);
    }

    /// <summary>
    ///     Saves the persisted data
    /// </summary>
    public static void Save(bool rewrite, bool withResaving)
    {
        // The slot file name is resolved again in case the actual slot changed since load.
        _actualFileName = GetActualFileName();
        
        CreateBackup();

        if (rewrite)
        {
            // Rewriting empties the parts container before it is written to XML, so it is saved
            // empty.
            DestructablePartsSaveContainer.Instance.Clear();
        }
            
        if (withResaving)
        {
            if (EventManager.onBeforeSave != null)
            {
                EventManager.onBeforeSave();
            }

            // save destructably parts
            PersistXMLSerializer.Save(DestructablePartsSaveContainer.Instance);
        }
        
        // Serialization happens before the table is cleared, so the data still reaches the file
        // even when rewrite is true.
        Serialize();
        
        if (rewrite)
        {
            // After a rewrite the in-memory table is empty until the next load.
            PersistHashtable.Clear();
        }

        using (var outFile = File.CreateText(_actualFileName))
        {
            outFile.WriteLine(_serializedOutput);
        }

        _serializedOutput = string.Empty;

        if (withResaving && EventManager.onAfterSave != null)
        {
            EventManager.onAfterSave();
        }
        // The slot index is remembered in PlayerPrefs after every save.
        PlayerPrefs.SetInt(SavedParam.Slot.ToString(), (int) GamePlay.Slot);
    }

    public static void DeletePersistSlot(PersistSlot slot)
    {
        try 
        {
            string fileName = GetRealFileName(slot);
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
            if (File.Exists(fileName + BackupPostfix))
            {
                File.Delete(fileName + BackupPostfix);
            }

            string restorationKey = Const.RestorationKey + slot;

            if (PlayerPrefs.HasKey(restorationKey))
            {
                PlayerPrefs.DeleteKey(restorationKey);
            }
            
            // Deleting another slot only removes its files; deleting the active slot also resets
            // memory, writes an empty file and returns to the main menu.
            if (GamePlay.Slot != slot)
            {
                return;
            }

            DeleteAll();
            Save(true, false);

            LoadActualPersistSlot(GamePlay.Slot);
            
            Main.LoadLevel("MainMenu");
        }
        catch(Exception )
        {
            if (Debug.isDebugBuild)
                Debug.Log("Failed to clear slot " + slot);
        }
    }

    /// <summary>
    /// With a chosen slot, its file name is used. With none and no save files at all, slot 1 is
    /// used. Otherwise the most recently written file wins.
    /// </summary>
    private static string GetActualFileName()
    {
        var files = new List<string>(Directory.GetFiles(Path.GetDirectoryName(DefaultFileName))).FindAll(x => x.Contains(Path.GetFileNameWithoutExtension(DefaultFileName)) 
            && x.EndsWith(Path.GetExtension(DefaultFileName)));

        if (files.Count < 1 && ActualPersistSlot == null)
        {
            ActualPersistSlot = PersistSlot.Slot1;
            return GetRealFileName(ActualPersistSlot.Value);
        }

        if (ActualPersistSlot != null)
        {
            return GetRealFileName(ActualPersistSlot.Value);
        }

        var fileInfos = new List<FileInfo>();
        files.ForEach(x => fileInfos.Add(new FileInfo(x)));
        fileInfos.Sort((first, second) => first.LastWriteTime.CompareTo(second.LastWriteTime));
        return fileInfos[fileInfos.Count - 1].FullName;
    }

    private static string GetRealFileName(PersistSlot slot)
    {
        var directory = Path.GetDirectoryName(DefaultFileName);
        // For example slot 2 gives "<dir>/Persist_2.dat".
        return string.Format("{0}/{1}_{2}{3}", directory, Path.GetFileNameWithoutExtension(DefaultFileName), (int)slot, Path.GetExtension(DefaultFileName));
    }

    /// <summary>
    ///     Serializer, simple implementation
    /// </summary>
    private static void Serialize()
    {
        // Each entry is written as "key : value : type", and entries are joined with " ; ". For
        // example "Coins : 10 : System.Int32 ; Name : Bob : System.String".
        var entries = PersistHashtable.GetEnumerator();

        var strBuilder = new StringBuilder();
        var firstParamFlag = true;

        var seperatorWrappedWithSpaces = string.Format(" {0} ", PARAMETERS_SEPERATOR);
        var kevValueSeperatorWrappedWithSpaces = string.Format(" {0} ", KEY_VALUE_SEPERATOR);

        while (entries.MoveNext())
        {
            // A null value is not written; it reads back as missing, which gives the same default.
            if (entries.Value == null)
            {
                continue;
            }

            // add parameters seperator in front of all items but not the first one
            var element = EscapeNonSeperators(entries.Key.ToString()) + kevValueSeperatorWrappedWithSpaces + EscapeNonSeperators(entries.Value.ToString()) + kevValueSeperatorWrappedWithSpaces + entries.Value.GetType();

            if (firstParamFlag)
            {
                firstParamFlag = false;
            }
            else
            {
                element = seperatorWrappedWithSpaces + element;
            }

            strBuilder.Append(element);
        }

        _serializedOutput = strBuilder.ToString();
    }

    private static void Deserialize()
    {
        var seperatorWrappedWithSpaces = string.Format(" {0} ", PARAMETERS_SEPERATOR);
        var kevValueSeperatorWrappedWithSpaces = string.Format(" {0} ", KEY_VALUE_SEPERATOR);

        var inputParts = _serializedInput.Split(new[]{seperatorWrappedWithSpaces}, StringSplitOptions.None);

        foreach (var part in inputParts)
        {
            var keyValueTypePair = part.Split(new[] { kevValueSeperatorWrappedWithSpaces }, StringSplitOptions.None);

            // Entries that do not split into exactly three parts are skipped silently.
            if (keyValueTypePair.Length != 3)
            {
                continue;
            }

            // Add throws on a duplicate key, which makes the caller try the backup instead.
            PersistHashtable.Add(DeEscapeNonSeperators(keyValueTypePair[0]), GetTypeValue(keyValueTypePair[2], DeEscapeNonSeperators(keyValueTypePair[1])));
        }

    }

    //This doesn't escape "\" or '"' so deEscaping will cause problems
    //if there are already escape characters in the string
    private static string EscapeNonSeperators(string inputToEscape)
    {
        // Only the bare separators are escaped; the split uses the space-wrapped forms, so
        // escaping keeps a value such as " ; " from breaking the split.
        inputToEscape = inputToEscape.Replace(KEY_VALUE_SEPERATOR, "\\" + KEY_VALUE_SEPERATOR);
        inputToEscape = inputToEscape.Replace(PARAMETERS_SEPERATOR, "\\" + PARAMETERS_SEPERATOR);

        return inputToEscape;
    }
    
    private static string DeEscapeNonSeperators(string inputToDeEscape)
    {
        inputToDeEscape = inputToDeEscape.Replace("\\" + KEY_VALUE_SEPERATOR, KEY_VALUE_SEPERATOR);
        inputToDeEscape = inputToDeEscape.Replace("\\" + PARAMETERS_SEPERATOR, PARAMETERS_SEPERATOR);

        return inputToDeEscape;
    }

    /// <summary>
    /// Only string, int, bool and float round-trip; other types come back as null.
    /// </summary>
    public static object GetTypeValue(string typeName, string value)
    {
        if (typeName == typeof (string).ToString())
        {
            return value;
        }

        if (typeName == typeof(int).ToString())
        {
            return Convert.ToInt32(value);
        }

        if (typeName == typeof(bool).ToString())
        {
            return Convert.ToBoolean(value);
        }

        if (typeName == typeof(float).ToString())
        {
            return Convert.ToSingle(value);
        }

        Debug.LogError("Unsupported type: " + typeName);

        return null;   
    }

    /// <summary>
    /// Builds keys of the form "&lt;EnumType&gt;_&lt;value&gt;", for example "Level_3".
    /// </summary>
    public static string GetEnumKeyName(Type enumType, int enumValue)
    {
        return string.Format("{0}_{1}", enumType, enumValue);
    }
}
