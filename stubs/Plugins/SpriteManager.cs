// Stand-in for Sprite and SpriteManager, the sprite batcher of the Unify community wiki (Brady
// Wright). A sprite keeps the data the game reads back (client, manager, UV, colour, hidden);
// nothing is drawn.
using UnityEngine;

public class Sprite
{
    /// <summary>
    /// The object the sprite follows.
    /// </summary>
    public GameObject client;

    public SpriteManager manager;

    public bool hidden;

    public Color color = Color.white;

    /// <summary>
    /// UV of the lower-left corner of the sprite's image in the manager's texture.
    /// </summary>
    public Vector2 lowerLeftUV;

    /// <summary>
    /// UV size of the sprite's image in the manager's texture.
    /// </summary>
    public Vector2 uvDimensions;

    internal Sprite(SpriteManager manager, GameObject client)
    {
        this.manager = manager;
        this.client = client;
    }

    public void SetSizeXY(float width, float height)
    {
    }

    public void SetColor(Color color)
    {
        this.color = color;
    }

    public void SetDrawLayer(int drawLayer)
    {
    }

    public void RequestTransform()
    {
    }

    /// <summary>
    /// Resets the sprite to blank data, as after its removal from the manager.
    /// </summary>
    public void Clear()
    {
        client = null;
        hidden = false;
        color = Color.white;
        lowerLeftUV = Vector2.zero;
    }
}

public class SpriteManager : MonoBehaviour
{
    /// <summary>
    /// The material the sprites are drawn with; its mainTexture's size turns pixels into UVs.
    /// </summary>
    public Material material;

    /// <summary>
    /// Adds a sprite of width x height following client, showing the texture's pixel rectangle
    /// whose left edge is leftPixelX and lower edge bottomPixelY (rows counted from the top).
    /// </summary>
    public Sprite AddSprite(GameObject client, float width, float height, int leftPixelX, int bottomPixelY, int pixelWidth, int pixelHeight, bool billboarded)
    {
        Sprite sprite = new Sprite(this, client);
        sprite.lowerLeftUV = PixelCoordToUVCoord(leftPixelX, bottomPixelY);
        sprite.uvDimensions = PixelSpaceToUVSpace(pixelWidth, pixelHeight);
        return sprite;
    }

    public void RemoveSprite(Sprite sprite)
    {
    }

    /// <summary>
    /// Pixel coordinates (y counted from the top row) to UV coordinates (y from the bottom):
    /// x / width, 1 - y / height.
    /// </summary>
    public Vector2 PixelCoordToUVCoord(int x, int y)
    {
        Vector2 uv = PixelSpaceToUVSpace(x, y);
        uv.y = 1f - uv.y;
        return uv;
    }

    /// <summary>
    /// Pixel sizes to UV sizes: x / width, y / height of the texture.
    /// </summary>
    public Vector2 PixelSpaceToUVSpace(int x, int y)
    {
        Texture texture = material.mainTexture;
        return new Vector2(x / (float)texture.width, y / (float)texture.height);
    }
}
