/*
 * Shows one atlas sprite on its own game object, optionally following an anchor transform in
 * screen space. Init_DontCallMeManually creates the sprite hidden, sized from UvCoordinates unless
 * spriteSizeOnscreen was set. WakeUp_DontCallMeManually shows it and creates a fresh Fader and
 * Blinker, and Hibernate hides it and drops them. Every LateUpdate repositions the object over its
 * anchor and re-requests the sprite transform only when the position has changed.
 */
using UnityEngine;

///<summary>Есть установить SpriteSizeOnscreen, 
///то отрисовка картинки будет искажена,
///чтобы этого не происходило, используйте
///заранее подготовленные ImageFrams.</summary> 
public class ImageObject : ImageBase
{
    /// <summary>
    /// Pixel rectangle in the atlas; its size also becomes the on-screen size when
    /// spriteSizeOnscreen is left at zero.
    /// </summary>
    public Rect UvCoordinates;
    
    public SpriteMaterials TextureToUse = SpriteMaterials.GUI_Sprites1;
    
    public bool billboarded = true; // face to the camera (no influence if run under ortho camera)
    
    public Vector2 spriteSizeOnscreen = Vector2.zero;
    
    public Transform anchor;
    // offset relative to what the camera sees
    public Vector3 anchorOffset = Vector2.zero;
    // offset relative to world. used for units positioning
    public Vector3 worldAnchorOffset = Vector3.zero;
    
    public Color ImageColor = Color.white;
    
    /// <summary>
    /// Null until Init_DontCallMeManually runs; every member that touches it, including Hidden,
    /// requires that call first.
    /// </summary>
    protected Sprite sprite;
    
    Vector3 prevPosition;

    Fader _fader;

    Blinker _blinker;

    public override float width
    {
        get { return spriteSizeOnscreen.x; }
    }

    public override float height
    {
        get { return spriteSizeOnscreen.y; }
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
        get { return sprite.color.a; }
    }

    public bool Hidden
    {
        get { return sprite.hidden; }
        set { sprite.hidden = value; }
    }

    public override void SetAlpha(float alpha)
    {
        float a = Mathf.Clamp01(alpha);
        Color clr = sprite.color;
        clr.a = a;
        sprite.SetColor(clr);
    }

    public override void Init_DontCallMeManually()
    {
        // A zero size maps one atlas pixel to one unit on screen, so a 64x32 rect draws at 64x32.
        if (spriteSizeOnscreen == Vector2.zero)
        {
            spriteSizeOnscreen = new Vector2(UvCoordinates.width, UvCoordinates.height);
        }
        sprite = Sprites.Get(TextureToUse).AddSprite(gameObject, spriteSizeOnscreen.x, spriteSizeOnscreen.y,
            (int) UvCoordinates.x, (int) UvCoordinates.y, (int) UvCoordinates.width, (int) UvCoordinates.height, billboarded);
        sprite.SetColor(ImageColor);
        sprite.SetDrawLayer((int)ImageLayer);
        // The sprite starts hidden and is shown only by WakeUp_DontCallMeManually.
        sprite.hidden = true;
        prevPosition = Vector3.zero;
    }

    public void SetSpriteParameters(float x, float y, float theWidth, float theHeight)
    {
        UvCoordinates.x = x;
        UvCoordinates.y = y;
        UvCoordinates.width = theWidth;
        UvCoordinates.height = theHeight;
        // The pixel values are converted to UV space through the sprite's manager. The on-screen
        // size is left unchanged, so a rect of a different size is stretched to fit it.
        sprite.lowerLeftUV = sprite.manager.PixelCoordToUVCoord((int)x, (int)y);
        sprite.uvDimensions = sprite.manager.PixelSpaceToUVSpace((int)theWidth, (int)theHeight);
        sprite.RequestTransform();
    }

    public override void WakeUp_DontCallMeManually()
    {
        sprite.hidden = false;
        // Recording the current position here keeps LateUpdate from re-requesting a transform when
        // nothing has moved since waking.
        prevPosition = myTransform.position;
        _fader = new Fader(this);
        _blinker = new Blinker(this);
    }

    public override void Hibernate_DontCallMeManually()
    {
        // Dropping them stops Update from advancing fades or blinks while hibernated; waking
        // creates new ones, so no fade carries over.
        _fader = null;
        _blinker = null;
        sprite.hidden = true;
    }

    protected virtual void Update()
    {
        if (_fader != null)
        {
            _fader.Update();
        }

        if (_blinker != null)
        {
            _blinker.Update();
        }
    }

    protected virtual void LateUpdate()
    {
        if (anchor != null)
        {
            Camera cam;
            // Anchors on layer 8 or 9 are projected with the GUI camera, and all others with the
            // game camera.
            if (anchor.gameObject.layer == 9 || anchor.gameObject.layer == 8)
            {
                cam = CameraGUI.Get();
            }
            else
            {
                cam = CameraGame.Get();
            }
            if (cam != null)
            {
                // The anchor position plus worldAnchorOffset is turned into a viewport point by
                // its own camera and back into a world point by the GUI camera, so the image sits
                // over the anchor as seen on screen. anchorOffset is then added in GUI space.
                Vector3 p = cam.WorldToViewportPoint(anchor.position + worldAnchorOffset);
                p = CameraGUI.Get().ViewportToWorldPoint(p);
                p += anchorOffset;
                myTransform.position = p;
            }
        }
        // sometimes the code will cause error "There is no such object"
        // but I couldn't find the explanation
        // so let's just silence it
        try
        {
            // Only a moved transform triggers RequestTransform, which limits sprite updates to
            // frames with movement.
            if (myTransform.position != prevPosition)
            {
                sprite.RequestTransform();
                prevPosition = myTransform.position;
            }
        }
        catch
        {
        }
    }

    public override void SetImageSize(Vector2 imageSize)
    {
        // Storing the size keeps width and height in step with what is drawn.
        spriteSizeOnscreen = imageSize;
        sprite.SetSizeXY(imageSize.x, imageSize.y);
        sprite.RequestTransform();
    }

    public override void SetColor(Color newColor)
    {
        sprite.SetColor(newColor);
    }

    public void RequestTransform()
    {
        sprite.RequestTransform();
    }
}
