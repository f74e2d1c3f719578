/*
 * Draws a resizable nine-part frame. ImageFrames holds nine atlas rectangles, and SetImageSize
 * builds one child sprite per part, so corners keep their pixel size while edges and centre
 * stretch to fill the requested size. SetImageSize must run before WakeUp_DontCallMeManually,
 * which otherwise only logs and returns. It rebuilds all sprites whenever the padded, even-rounded
 * size changes. Update drives the Fader and Blinker created on wake, and LateUpdate pushes
 * transform updates to visible sprites only when the block has moved.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public sealed class ImageBlock : ImageBase
{
    public SpriteMaterials TextureToUse = SpriteMaterials.GUI_Sprites1;

    /// <summary>
    /// Atlas pixel rectangles for the nine parts: indices 0-2 are the top row, 3-5 the middle row
    /// and 6-8 the bottom row, matching the positions set in SetImagePartsLocalPosition.
    /// </summary>
    public Rect[] ImageFrames = new Rect[9];

    /// <summary>
    /// Added to both width and height in SetImageSize before rounding, so the drawn frame is larger
    /// than the size requested.
    /// </summary>
    public float sizeFix = 24;
    
    /// <summary>
    /// The final on-screen size after padding and rounding; width and height report it.
    /// </summary>
    Vector2 _imageSize = Vector2.zero;

    Sprite[] _spritesImage;

    Vector3 _prevPosition;

    Fader _fader;

    Blinker _blinker;
    
    public ImageBlock()
    {
    }
    
    public override float width
    {
        get { return _imageSize.x; }
    }

    public override float height
    {
        get { return _imageSize.y; }
    }
    
    public override Fader Fader
    {
        get { return _fader; }
    }

    public override Blinker Blinker
    {
        get { return _blinker; }
    }
    
    public override float CurrentAlpha
    {
        get
        {
            var firstSprite = _spritesImage.FirstOrDefault();
            // With an empty sprite array there is no alpha to read, so float.MinValue is returned;
            // otherwise the first sprite's alpha is reported for the whole block.
            return firstSprite == null ? float.MinValue : firstSprite.color.a;
        }
    }

    public override void SetAlpha(float alpha)
    {
        // Alpha is clamped to 0..1 (for example 1.4 becomes 1) and applied to every sprite, so the
        // parts fade together.
        float a = Mathf.Clamp01(alpha);
        foreach (var curSprite in _spritesImage)
        {
            var clr = curSprite.color;
            clr.a = a;
            curSprite.SetColor(clr);
        }
    }

    public override void Init_DontCallMeManually()
    {
    }

    public override void WakeUp_DontCallMeManually()
    {
        // Sprites exist only after SetImageSize, so waking before that call leaves Fader and
        // Blinker null.
        if (_spritesImage == null)
        {
            Debug.Log("SetImageSize first!");
            return;
        }
        _fader = new Fader(this);
        _blinker = new Blinker(this);
        foreach (var sprite in _spritesImage)
        {
            sprite.hidden = false;
        }
    }

    public override void Hibernate_DontCallMeManually()
    {
        if (_spritesImage == null)
        {
            return;
        }
        foreach (var sprite in _spritesImage)
        {
            sprite.hidden = true;
        }
    }

    Sprite[] CreateImageSprites(IList<Rect> frameUVCoords)
    {
        Vector2[] imageSizes = CalculateImagesSizes();
        
        var sprites = new Sprite[frameUVCoords.Count];
        for (int i = 0; i < ImageFrames.Length; ++i)
        {
            // Each part gets its own holder object parented to this transform, so the parts move
            // with the block and can be placed by local position.
            var holder = new GameObject("ImageFrameHolder");
            holder.transform.parent = myTransform;
            sprites[i] = Sprites.Get(TextureToUse).AddSprite(holder, imageSizes[i].x, imageSizes[i].y,
                (int)frameUVCoords[i].x, (int)frameUVCoords[i].y,
                (int)frameUVCoords[i].width, (int)frameUVCoords[i].height,
                true);
            sprites[i].SetDrawLayer((int)ImageLayer);
            // New sprites start hidden unless the parent container is already alive, so a rebuild
            // while hibernated does not show them.
            sprites[i].hidden = !parentContainer.alive;
        }

        SetImagePartsLocalPosition(sprites, imageSizes);

        return sprites;
    }

    Vector2[] CalculateImagesSizes()
    {
        var imageSizes = new Vector2[ImageFrames.Length];
        for (int i = 0; i < imageSizes.Length; ++i)
        {
            imageSizes[i].x = ImageFrames[i].width;
            imageSizes[i].y = ImageFrames[i].height;
        }
        // Corners keep their frame size. Parts 1 and 7 take the leftover width, parts 3 and 5 take
        // the leftover height, and part 4 takes both. Example: a 100x60 size with frame 0 at 10x8,
        // frame 2 at 12 wide and frame 6 at 6 high gives 78 for the middle width and 46 for the
        // middle height, so part 4 is 78x46.
        imageSizes[1].x = _imageSize.x - ImageFrames[0].width - ImageFrames[2].width;
        imageSizes[3].y = _imageSize.y - ImageFrames[0].height - ImageFrames[6].height;

        imageSizes[4] = new Vector2(imageSizes[1].x, imageSizes[3].y);
        imageSizes[5].y = imageSizes[3].y;
        imageSizes[7].x = imageSizes[1].x;
        return imageSizes;
    }

    void SetImagePartsLocalPosition(IList<Sprite> sprites, IList<Vector2> imageSizes)
    {
        // Columns are centred on x = 0 with the centre part in the middle. With the example above,
        // left is (-78-10)/2 = -44 and right is (78+12)/2 = 45. Rows are measured from the
        // vertical centre, giving top 30-4 = 26, middle -30+6+23 = -1 and bottom -30+3 = -27.
        float leftPosition = (-imageSizes[4].x - imageSizes[0].x) / 2f;
        float rightPosition = (imageSizes[4].x + imageSizes[2].x) / 2f;
        float topPosition = _imageSize.y / 2f - imageSizes[0].y / 2f;
        float middlePosition = -_imageSize.y / 2f + imageSizes[6].y + imageSizes[3].y / 2f;
        float bottomPosition = -_imageSize.y / 2f + imageSizes[6].y / 2f;
        sprites[0].client.transform.localPosition = new Vector3(leftPosition, topPosition, 0);
        sprites[1].client.transform.localPosition = new Vector3(0, topPosition, 0);
        sprites[2].client.transform.localPosition = new Vector3(rightPosition, topPosition, 0);
        sprites[3].client.transform.localPosition = new Vector3(leftPosition, middlePosition, 0);
        sprites[4].client.transform.localPosition = new Vector3(0, middlePosition, 0);
        sprites[5].client.transform.localPosition = new Vector3(rightPosition, middlePosition, 0);
        sprites[6].client.transform.localPosition = new Vector3(leftPosition, bottomPosition, 0);
        sprites[7].client.transform.localPosition = new Vector3(0, bottomPosition, 0);
        sprites[8].client.transform.localPosition = new Vector3(rightPosition, bottomPosition, 0);
    }

    void Update()
    {
        if (_blinker != null)
        {
            _blinker.Update();
        }
        if (_fader != null)
        {
            _fader.Update();
        }
    }
    
    void LateUpdate()
    {
        if (_spritesImage == null)
        {
            return;
        }
        // Transforms are re-requested only when the world position has changed since the last
        // push, and hidden sprites are skipped.
        if (myTransform.position == _prevPosition)
        {
            return;
        }
        foreach (var curSprite in _spritesImage.Where(t => !t.hidden))
        {
            curSprite.RequestTransform();
        }
        _prevPosition = myTransform.position;
    }

    public override void SetImageSize(Vector2 imageSize)
    {
        // Example with the default sizeFix of 24: a request of 101x50 becomes 125x74, then the odd
        // width is bumped, giving 126x74.
        imageSize.x += sizeFix;
        imageSize.y += sizeFix;
        bool evenFix = true;
        if (evenFix)
        {
            if (imageSize.x%2 != 0)
            {
                imageSize.x += 1;
            }
            if (imageSize.y%2 != 0)
            {
                imageSize.y += 1;
            }
        }
        else
        {
            if (imageSize.x%2 == 0)
            {
                imageSize.x += 1;
            }
            if (imageSize.y%2 == 0)
            {
                imageSize.y += 1;
            }
        }
        // Comparing after padding means that asking again for the same size keeps the existing
        // sprites instead of rebuilding them.
        if (_imageSize == imageSize)
        {
            return;
        }
        if (_spritesImage != null)
        {
            // Each old sprite is removed from its manager and its holder object destroyed before
            // new sprites are made, so a rebuild leaves no stray parts.
            foreach (var sprite in _spritesImage)
            {
                sprite.manager.RemoveSprite(sprite);
                Destroy(sprite.client);
                sprite.Clear();
            }
            _spritesImage = null;
        }
        _imageSize = imageSize;
        _spritesImage = CreateImageSprites(ImageFrames);
    }

    /// <summary>
    /// Colour changes are ignored by this image type; only alpha is applied, through SetAlpha.
    /// </summary>
    public override void SetColor(Color newColor)
    {
    }
}
