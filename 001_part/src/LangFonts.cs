/*
 * Pairs each language with its small and big text prefabs.
 */
using System;
using UnityEngine;
#pragma warning disable 0649

[Serializable]
public class LangFonts
{
    public Lang Language;
    public GameObject SmallStringPrefab;
    public GameObject BigFontPrefab;
}
