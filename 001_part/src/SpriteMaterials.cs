/// <summary>
/// Sprite sheets; Sprites.Get finds the SpriteManager of each by this name.
/// </summary>
public enum SpriteMaterials
{
    GUI_Sprites1,
    Planet1_Missions,
    Planet2_Missions,
    Planet3_Missions,
    Planet4_Missions
}
