/*
 * Loads the localized string table and hands out pooled text meshes. Awake picks the language from
 * saved settings or the system language, parses the GameText-<lang> XML into an id-to-text map,
 * and chooses the font prefabs for that language. Get, Create and the prefab fields rely on that
 * having run. Get reads the map, and Create also draws a small or big text object from the pool
 * and configures it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using UnityEngine;
#pragma warning disable 0649

public class Strings : MonoBehaviour
{
    private const string GameTextFileName = "GameText-{0}";

    public static readonly string NewLineSymbol = "\n";
    /// <summary>
    /// A newline, a space and another newline.
    /// </summary>
    public static readonly string ParagraphSeparator = string.Format("{0} {0}", NewLineSymbol);

    private static Dictionary<int, string> _stringList;

    public static Lang Language = Lang.Unassigned;

    [SerializeField]
    private List<LangFonts> _availableLanguages = new List<LangFonts>();

    private static GameObject _smallStringPrefab = null;

    private static GameObject _bigStringPrefab = null;

    private void Awake()
    {
        if (Persist.HasKey(SavedParam.Lang))
        {
            Language = (Lang)Enum.Parse(typeof(Lang), Persist.GetValue<string>(SavedParam.Lang));
        }

        if (Language == Lang.Unassigned)
        {
            // A saved language wins; otherwise a Russian system language selects RU and any other
            // selects EN.
            Language = Application.systemLanguage == SystemLanguage.Russian ? Lang.RU : Lang.EN;
        }
        
        // Writes the current language back before each save so a changed Language persists.
        EventManager.onBeforeSave += () =>
        {
            Persist.SetValue(SavedParam.Lang, Language.ToString());
        };

        _stringList = new Dictionary<int, string>();
        var textAsset = (TextAsset) Resources.Load(string.Format(GameTextFileName, Language), typeof(TextAsset));

        var xmlDocument = new XmlDocument();
        xmlDocument.LoadXml(textAsset.ToString());

        var nodes = xmlDocument.SelectNodes("//root/string");
        if (nodes != null)
        {
            foreach (XmlNode node in nodes)
            {
                // Each string element under root becomes an entry keyed by its id attribute, with
                // literal \n sequences turned into real newlines; a duplicate id makes
                // Dictionary.Add throw.
                if (node.Attributes != null) _stringList.Add(Int32.Parse(node.Attributes["id"].Value), node.InnerText.Replace("\\n", "\n"));
            }
        }

        // Falls back to the first configured entry when the language has no fonts; an empty list
        // makes First throw.
        var fonts = _availableLanguages.FirstOrDefault(x => x.Language == Language) ?? _availableLanguages.First();
        _smallStringPrefab = fonts.SmallStringPrefab;
        _bigStringPrefab = fonts.BigFontPrefab;
    }

    private static ToolkitTextComponent GetTextFromPool(FontType type, Transform parent)
    {
        var container = type == FontType.Small ? ObjectPool.Get(_smallStringPrefab) : ObjectPool.Get(_bigStringPrefab);
        container.WakeUp(parent);
        return container.myGameObject.GetComponent<ToolkitTextComponent>();
    }

    public static ToolkitTextComponent Create(string str, Transform anchor, Vector3 anchorOffset, HorizontalAlign horizontalAlign, VerticalAlign verticalAlign,
                                              FontType fontType, float scale, params object[] textParams)
    {
        var text = GetTextFromPool(fontType, anchor);
        text.SetTextProperties(str, anchor, anchorOffset, horizontalAlign, verticalAlign, scale, textParams);
        return text;
    }
    
    public static ToolkitTextComponent Create(int StrID, Transform anchor, Vector3 anchorOffset, HorizontalAlign horizontalAlign, VerticalAlign verticalAlign,
                                              FontType fontType, float scale, params object[] textParams)
    {
        // Unlike Get, an unknown id throws KeyNotFoundException here.
        var str = _stringList[StrID];
        var text = GetTextFromPool(fontType, anchor);
        text.SetTextProperties(str, anchor, anchorOffset, horizontalAlign, verticalAlign, scale, textParams);
        return text;
    }

    public static string Get(int StrID)
    {
        string str;

        if (_stringList.TryGetValue(StrID, out str))
        {
            return str;
        }
        // A missing id logs an error and returns the id wrapped in asterisks, e.g. 42 gives *42*,
        // so gaps show on screen.
        Debug.LogError("StringId " + StrID.ToString(CultureInfo.InvariantCulture) + " not found");
        return "*" + StrID.ToString(CultureInfo.InvariantCulture) + "*";
    }

    public static int GetLineHeight()
    {
        const int lineHeight = 18;
        return lineHeight;
    }
}
