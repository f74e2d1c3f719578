/// <summary>
/// Font size of a text: Strings takes the small or the big string prefab of the language.
/// </summary>
public enum FontType
{
    Small,
    Big
}
