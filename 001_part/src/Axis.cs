/// <summary>
/// Origin corner a menu lays itself out from.
/// </summary>
public enum Axis
{
    BottomLeft
}
