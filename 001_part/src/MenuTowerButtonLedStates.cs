/// <summary>
/// State of a tower button's led; the value is the led image's frame index.
/// </summary>
public enum MenuTowerButtonLedStates
{
    BlueActive
}
