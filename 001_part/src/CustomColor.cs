/// <summary>
/// Named colours of Const.SelectCustomColor.
/// </summary>
public enum CustomColor
{
    Red,
    Blue,
    Yellow,
    Green,
    Meadow
}
