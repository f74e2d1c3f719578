/// <summary>
/// Vertical alignment of a text.
/// </summary>
public enum VerticalAlign
{
    Center
}
