/// <summary>
/// Horizontal alignment of a text.
/// </summary>
public enum HorizontalAlign
{
    Left,
    Center
}
