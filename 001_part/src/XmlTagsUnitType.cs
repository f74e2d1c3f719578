/// <summary>
/// Building and unit kinds; the names are the titles of the building and unit lists of the
/// settings XML. unknown marks no kind.
/// </summary>
public enum XmlTagsUnitType
{
    gate,
    minigun,
    rlauncher,
    diz,
    radar,
    trike,
    unknown
}
