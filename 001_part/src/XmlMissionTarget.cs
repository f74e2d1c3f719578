/// <summary>
/// Mission task; the names are the task values of the settings XML.
/// </summary>
public enum XmlMissionTarget
{
    survive,
    mine,
    destroy,
    build
}
