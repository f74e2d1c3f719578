/// <summary>
/// Draw layer of a sprite (Sprite.SetDrawLayer); the value is the number in the name.
/// </summary>
public enum SpriteLayer
{
    l21_MenuBackgrounds = 21,
    l22_MenuBackgrounds = 22,
    l30_MenuText = 30,
    l31_MenuText = 31
}
