// Stand-in for Sprite and SpriteManager, the sprite batcher of the Unify community wiki (Brady
// Wright). A manager keeps its sprites and their data (client, size, UVs, colour, draw layer,
// hidden, where the client was at the last transform request); nothing is drawn.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

public class Sprite
{
    /// <summary>
    /// The object the sprite follows.
    /// </summary>
    public GameObject client;

    public SpriteManager manager;

    public bool billboarded;

    public bool hidden;

    public Color color = Color.white;

    public int drawLayer;

    /// <summary>
    /// UV of the lower-left corner of the sprite's image in the manager's texture.
    /// </summary>
    public Vector2 lowerLeftUV;

    /// <summary>
    /// UV width and height of the image.
    /// </summary>
    public Vector2 uvDimensions;

    public float width;

    public float height;

    /// <summary>
    /// The client's world position and rotation at the last RequestTransform.
    /// </summary>
    public Vector3 position;

    public Quaternion rotation;

    internal Sprite(SpriteManager manager, GameObject client, bool billboarded)
    {
        this.manager = manager;
        this.client = client;
        this.billboarded = billboarded;
    }

    public void SetSizeXY(float width, float height)
    {
        this.width = width;
        this.height = height;
    }

    public void SetColor(Color color)
    {
        this.color = color;
    }

    public void SetDrawLayer(int drawLayer)
    {
        this.drawLayer = drawLayer;
    }

    /// <summary>
    /// Takes the client's current position and rotation for the sprite.
    /// </summary>
    public void RequestTransform()
    {
        position = client.transform.position;
        rotation = client.transform.rotation;
    }

    /// <summary>
    /// Resets the sprite to blank data, as after its removal from the manager.
    /// </summary>
    public void Clear()
    {
        client = null;
        billboarded = false;
        hidden = false;
        color = Color.white;
        drawLayer = 0;
        lowerLeftUV = Vector2.zero;
        uvDimensions = Vector2.zero;
        width = 0f;
        height = 0f;
    }
}

public class SpriteManager : MonoBehaviour
{
    /// <summary>
    /// The material the sprites are drawn with; its mainTexture's size turns pixels into UVs.
    /// </summary>
    public Material material;

    private readonly List<Sprite> _sprites = new List<Sprite>();

    /// <summary>
    /// The sprites added and not removed.
    /// </summary>
    public ReadOnlyCollection<Sprite> ActiveSprites
    {
        get { return _sprites.AsReadOnly(); }
    }

    /// <summary>
    /// Adds a sprite of width x height following client, showing the texture's pixel rectangle
    /// whose left edge is leftPixelX and lower edge bottomPixelY (rows counted from the top).
    /// </summary>
    public Sprite AddSprite(GameObject client, float width, float height, int leftPixelX, int bottomPixelY, int pixelWidth, int pixelHeight, bool billboarded)
    {
        Sprite sprite = new Sprite(this, client, billboarded);
        sprite.lowerLeftUV = PixelCoordToUVCoord(leftPixelX, bottomPixelY);
        sprite.uvDimensions = PixelSpaceToUVSpace(pixelWidth, pixelHeight);
        sprite.SetSizeXY(width, height);
        sprite.RequestTransform();
        _sprites.Add(sprite);
        return sprite;
    }

    public void RemoveSprite(Sprite sprite)
    {
        _sprites.Remove(sprite);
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
    private Vector2 PixelSpaceToUVSpace(int x, int y)
    {
        Texture texture = material.mainTexture;
        return new Vector2(x / (float)texture.width, y / (float)texture.height);
    }
}
