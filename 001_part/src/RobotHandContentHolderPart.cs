/*
 * Animates a robot-hand frame built from pooled images, with a background image that fills it. Top
 * and bottom near images sit above and below the centre, a far image hangs off each, and
 * stretchable vertical and horizontal pieces fill the gaps. SlideOut and SlideIn tween the near
 * images vertically and the far images horizontally with iTween. While _fixed is false, Update
 * stretches the pieces every frame to follow the moving images. Tween completions raise SlidedOut
 * or SlidedIn and set _fixed again. Each frame the part moves to its Anchor's socket, and its own
 * Socket sits on the background so the next holder can attach there.
 */
using System;
using System.Collections;
using UnityEngine;

public class RobotHandContentHolderPart : ContainerComponent, IRobotSlider, ISocketHolder
{
    /// <summary>
    /// Turns near-image travel into gear rotation: 10 units of travel adds 36 to a gear's z
    /// rotation.
    /// </summary>
    static float _gearRotationSpeed = 3.6f;
	
    [SerializeField] private GameObject _resizableVerticalImagePrefab = null;
    [SerializeField] private GameObject _resizableHorizontalImagePrefab = null;
    [SerializeField] private GameObject _nearImagePrefab = null;
    [SerializeField] private GameObject _farImagePrefab = null;
    [SerializeField] private GameObject _contentBackgroundImagePrefab = null;

    /// <summary>
    /// True when Update should skip resizing. It is set on wake-up and at tween completion, and
    /// cleared when a slide starts.
    /// </summary>
    private bool _fixed;
    private bool _isLeft = false;
    private Transform _socket = null;
    private Container _topResizableVerticalImage, _bottomResizableVerticalImage;
    private Container _topResizableHorizontalImage, _bottomResizableHorizontalImage;
    private Container _topNearImage, _topFarImage;
    private Container _bottomNearImage, _bottomFarImage;
    private Container _contentBackgroundImage;
    private float _slideTime = 1f;
    /// <summary>
    /// The initializer calls a static property; Init sets it again with the multiplier as it is
    /// then.
    /// </summary>
    private Vector2 _targetSize = _minContentBackgroundSize;
    /// <summary>
    /// These offsets are recomputed on every read, so they follow the current value of
    /// RobotHand.IPhoneMultiplyer.
    /// </summary>
    private static float _heightDefaultOffset { get { return 28f * RobotHand.IPhoneMultiplyer; } }
    private static float _nearWidthDefaultOffset { get { return -19f * RobotHand.IPhoneMultiplyer; } }
    private static float _farWidthDefaultOffset { get { return 44f * RobotHand.IPhoneMultiplyer; } }
    private static float _farHeightOffset { get { return 5f * RobotHand.IPhoneMultiplyer; } }
    private static float _verticalResizableOffset { get { return -21f * RobotHand.IPhoneMultiplyer; } }
    private static float _horizontalResizableOffset { get { return 5f * RobotHand.IPhoneMultiplyer; } }
    private static float _resizableLength { get { return 30f * RobotHand.IPhoneMultiplyer; } }
    private static Vector3 _contentSocketOffset { get { return new Vector3(5, 0, 0) * RobotHand.IPhoneMultiplyer; } }
    private static Vector2 _minContentBackgroundSize { get { return new Vector2(51, 51) * RobotHand.IPhoneMultiplyer; } }
    
    public event EventHandler<EventArgs> SlidedOut;
    
    public event EventHandler<EventArgs> SlidedIn;
	
    public GameObject GameObject
    {
        get { return gameObject; }
    }
	
    public ISocketHolder Anchor
    {
        get;
        set;
    }
	
    /// <summary>
    /// Set it before Init, which applies the 180-degree z flips; WakeUpBackground and
    /// UpdateVerticalLength also read it later.
    /// </summary>
    public bool IsLetf
    {
        get { return _isLeft; }
        set { _isLeft = value; }
    }
	
    public Transform Socket
    {
        get
        {
            if (_socket == null) 
            {
                _socket = ObjectPool.GetDummy();
            }
			
            // Only valid once WakeUpBackground has created the background image. The same pooled
            // dummy transform is reused and moved on every read.
            _socket.position = _contentBackgroundImage.myTransform.position;
            return _socket;
        }
    }
    
    public GameObject ContentBackgroundPrefab
    {
        get { return _contentBackgroundImagePrefab; }
        set 
        {
            // Null is ignored, so a prefab once set can't be cleared. A new prefab takes effect
            // the next time WakeUpBackground runs.
            if (value != null)
            {
                _contentBackgroundImagePrefab = value;
            }
        }
    }
    
    /// <summary>
    /// Each far image is a child of its near image, so vertical moves carry it along, and each
    /// horizontal piece hangs off a near image too. The bottom near image and bottom horizontal
    /// piece get a 180-degree x rotation so the bottom half mirrors the top.
    /// </summary>
    public override void Init_DontCallMeManually()
    {
        _targetSize = _minContentBackgroundSize;
        
        _topNearImage = ObjectPool.Get(_nearImagePrefab);
        _topNearImage.WakeUp(myTransform, new Vector3(_nearWidthDefaultOffset, _heightDefaultOffset, 0));
        
        _topFarImage = ObjectPool.Get(_farImagePrefab);
        _topFarImage.WakeUp(_topNearImage.myTransform, new Vector3(_farWidthDefaultOffset, _farHeightOffset, 0));
        
        _topResizableVerticalImage = ObjectPool.Get(_resizableVerticalImagePrefab);
        _topResizableVerticalImage.WakeUp(myTransform);
        if (_isLeft)
        {
            _topResizableVerticalImage.myTransform.localEulerAngles = new Vector3(0, 0, 180);
        }
        
        _topResizableHorizontalImage = ObjectPool.Get(_resizableHorizontalImagePrefab);
        _topResizableHorizontalImage.WakeUp(_topNearImage.myTransform);
        
        
        _bottomNearImage = ObjectPool.Get(_nearImagePrefab);
        _bottomNearImage.WakeUp(myTransform, new Vector3(_nearWidthDefaultOffset, -_heightDefaultOffset, 0));
        
        _bottomFarImage = ObjectPool.Get(_farImagePrefab);
        _bottomFarImage.WakeUp(_bottomNearImage.myTransform, new Vector3(_farWidthDefaultOffset, _farHeightOffset, 0));
        
        _bottomResizableVerticalImage = ObjectPool.Get(_resizableVerticalImagePrefab);
        _bottomResizableVerticalImage.WakeUp(myTransform);
        if (_isLeft)
        {
            _bottomResizableVerticalImage.myTransform.localEulerAngles = new Vector3(0, 0, 180);
        }
        
        _bottomResizableHorizontalImage = ObjectPool.Get(_resizableHorizontalImagePrefab);
        _bottomResizableHorizontalImage.WakeUp(_bottomNearImage.myTransform);
        _bottomResizableHorizontalImage.myTransform.localEulerAngles = new Vector3(180, 0, 0);
        
        _bottomNearImage.myTransform.localEulerAngles = new Vector3(180, 0, 0);
    }
    
    public override void WakeUp_DontCallMeManually()
    {
        // Update does no stretching until a slide begins.
        _fixed = true;
    }
    
    public override void Hibernate_DontCallMeManually()
    {
    }
    
    public void SlideOut(float slideTime, Vector2 targetSize)
    {
        _slideTime = slideTime;
        _fixed = false;
        // Each axis is clamped up to the minimum. With a multiplier of 1, a target of (30, 120)
        // becomes (51, 120), so only the vertical parts move.
        _targetSize.x = Mathf.Max(_minContentBackgroundSize.x, targetSize.x);
        _targetSize.y = Mathf.Max(_minContentBackgroundSize.y, targetSize.y);
        
        BeginSlideOutAnimation();
    }
    
    public void SlideIn(float slideTime)
    {
        _slideTime = slideTime;
        _fixed = false;
        _targetSize = _minContentBackgroundSize;
        
        BeginSlideInAnimation();
    }
    
    public void FadeInBackground(float time)
    {
        // Each call returns any earlier background to the pool, makes a new one, then forces alpha
        // to 0 before fading to 1.
        WakeUpBackground();
        _contentBackgroundImage.Image.Fader.Fade(0, 0);
        _contentBackgroundImage.Image.Fader.Fade(1, time);
    }
    
    public void FadeOutBackground(float time)
    {
        // Needs a background made by an earlier FadeInBackground.
        _contentBackgroundImage.Image.Fader.Fade(0, time);
    }
    
    /// <summary>
    /// Sizes the background to the frame's current opening, so the result depends on where the
    /// images stand when it is called.
    /// </summary>
    void WakeUpBackground()
    { 
        if (_contentBackgroundImage != null) {
            _contentBackgroundImage.ReturnToPool();
        }
        _contentBackgroundImage = ObjectPool.Get(_contentBackgroundImagePrefab);
        _contentBackgroundImage.myTransform.localScale = Vector3.one;
        _contentBackgroundImage.Image.SetImageSize(_minContentBackgroundSize);
        
        float middlePosition = (_topNearImage.myTransform.localPosition.x + (_topFarImage.myTransform.localPosition.x - _topNearImage.myTransform.localPosition.x) / 2.0f);
        // Width is how far the top far image has moved past its default, and height is the top
        // near image's rise doubled for the bottom half. With a multiplier of 1, far x of 104 and
        // near y of 68, the size becomes (51 + 60, 51 + 80).
        float width = Mathf.Max(0, _topFarImage.myTransform.localPosition.x - _farWidthDefaultOffset);
        float height = Mathf.Max(0,   _topNearImage.myTransform.localPosition.y - _heightDefaultOffset);
        width = Mathf.Floor(width);
        height = Mathf.Floor(height) * 2;
        // When the frame is closed, the minimum size set above stays.
        if (width > 0 || height > 0) 
        {
            Vector2 newImageSize = new Vector2(_minContentBackgroundSize.x + width, _minContentBackgroundSize.y + height);
            _contentBackgroundImage.Image.SetImageSize(newImageSize);
        }
        // Centred between the top near and far images, shifted by the socket offset.
        _contentBackgroundImage.WakeUp(myTransform, new Vector3(middlePosition, 0, 0) + _contentSocketOffset);
        if (!_isLeft) 
        {
            // A right-hand frame turns its background 180 degrees about y to face the other way.
            _contentBackgroundImage.myTransform.localEulerAngles = new Vector3(0, -180, 0);
        }
    }
    
    void BeginSlideOutAnimation()
    {
        // Only positive parts of the offset move anything. Horizontal growth goes to both far
        // images. Vertical growth is split between the top and bottom near images, each half
        // floored, so an odd 81 moves each by 40.
        Vector2 targetOffset =  _targetSize - _minContentBackgroundSize;
        if (targetOffset.x  > 0) 
        {
            // The target is added to the current position, not the default one. Both far images
            // share this target, including the top image's local y; this works because both were
            // woken with the same local offset.
            float to = _topFarImage.myTransform.localPosition.x + targetOffset.x;
            Vector3 target = new Vector3(to, _topFarImage.myTransform.localPosition.y, 0);
            // Every tween that finishes calls OnSlidedOut, so SlidedOut can fire once per moving
            // image.
            StartSliding(_topFarImage.myGameObject, target, _slideTime, "OnSlidedOut");
            StartSliding(_bottomFarImage.myGameObject, target, _slideTime, "OnSlidedOut");
        }
        
        if (targetOffset.y  > 0) 
        {
            float to = _topNearImage.myTransform.localPosition.y + Mathf.Floor(targetOffset.y / 2);
            Vector3 target = new Vector3(_topNearImage.myTransform.localPosition.x, to, 0);
            StartSliding(_topNearImage.myGameObject, target, _slideTime, "OnSlidedOut");
            
            to = _bottomNearImage.myTransform.localPosition.y - Mathf.Floor(targetOffset.y / 2);
            target = new Vector3(_bottomNearImage.myTransform.localPosition.x, to, 0);
            StartSliding(_bottomNearImage.myGameObject, target, _slideTime, "OnSlidedOut");
            
            // Anchor must be a RobotHandMovingPart here; any other anchor makes the cast null and
            // throws. Gears turn opposite ways, by the distance each near image moves, which the
            // slide-in turns back.
            ZImageRotator.RotateAdd((Anchor as RobotHandMovingPart).TopGear, _slideTime,  new Vector3(0, 0, -Mathf.Floor(targetOffset.y / 2) * _gearRotationSpeed));
            ZImageRotator.RotateAdd((Anchor as RobotHandMovingPart).BottomGearGear, _slideTime,  new Vector3(0, 0, Mathf.Floor(targetOffset.y / 2) * _gearRotationSpeed));
        }
        
        // With nothing to move no tween reports the end, so the slide ends here.
        if (targetOffset.x <= 0 && targetOffset.y <= 0)
        {
            OnSlidedOut();
        }
    }
    
    void BeginSlideInAnimation()
    {
        // Slide-in goes to absolute default offsets, so it closes the frame wherever the images
        // are.
        float to = _farWidthDefaultOffset;
        Vector3 target = new Vector3(to, _topFarImage.myTransform.localPosition.y, 0);
        StartSliding(_topFarImage.myGameObject, target, _slideTime, "OnSlidedIn");
        StartSliding(_bottomFarImage.myGameObject, target, _slideTime, "OnSlidedIn");

        to = _heightDefaultOffset;
        target = new Vector3(_topNearImage.myTransform.localPosition.x, to, 0);
        StartSliding(_topNearImage.myGameObject, target, _slideTime, "OnSlidedIn");

        // The gears are turned back by the top near image's distance above its default, and only
        // when that distance is positive.
        float offset = _topNearImage.myTransform.localPosition.y - _heightDefaultOffset;
        if (offset > 0)
        {

            ZImageRotator.RotateAdd((Anchor as RobotHandMovingPart).TopGear, _slideTime,  new Vector3(0, 0, offset * _gearRotationSpeed));
            ZImageRotator.RotateAdd((Anchor as RobotHandMovingPart).BottomGearGear, _slideTime,  new Vector3(0, 0, -offset * _gearRotationSpeed));
        }

        to = -_heightDefaultOffset;
        target = new Vector3(_bottomNearImage.myTransform.localPosition.x, to, 0);
        StartSliding(_bottomNearImage.myGameObject, target, _slideTime, "OnSlidedIn");

    }
    
    void StartSliding(GameObject target, Vector3 to, float time, string onCompleteMethodName)
    {
        // Stopping any running tween first lets a new slide replace an unfinished one on the same
        // image.
        iTween.Stop(target);
        
        Hashtable h = new Hashtable();
        h.Add("position", to);
        h.Add("time", time);
        h.Add("easetype", iTween.EaseType.easeOutQuad);
        // The position is local to the image's parent, and the tween runs on unscaled time.
        h.Add("islocal", true);
        h.Add("ignoretimescale", true);
        if (!string.IsNullOrEmpty(onCompleteMethodName))
        {
            // The callback is found by name on this object, which is how the private OnSlidedOut
            // and OnSlidedIn get called.
            h.Add("oncomplete", onCompleteMethodName);
            h.Add("oncompletetarget", gameObject);
        }
        iTween.MoveTo(target, h);
    }
    
    void OnSlidedOut() 
    {
        if (SlidedOut != null)
        {
            SlidedOut(this, EventArgs.Empty);
        }
        _fixed = true; 
    }
    
    void OnSlidedIn() 
    {
        if (SlidedIn != null)
        {
            SlidedIn(this, EventArgs.Empty);
        }
        _fixed = true; 
    }
    
    #region Behaviour
    
    void Update()
    {
        // The part follows its anchor before the _fixed check, so it keeps tracking even when
        // idle.
        if (Anchor != null)
        {
            myTransform.position = Anchor.Socket.position; 
        }
        
        if (_fixed) 
        {
            return;
        }
        
        UpdateHorizontalLength(_topFarImage, _topResizableHorizontalImage);
        UpdateHorizontalLength(_bottomFarImage, _bottomResizableHorizontalImage);
        
        UpdateVerticalLength(true, _topNearImage, _topResizableVerticalImage);
        UpdateVerticalLength(false, _bottomNearImage, _bottomResizableVerticalImage);
        
    }
    
    void UpdateVerticalLength(bool isTop, Container nearImage, Container verticalResizable) 
    {
        // The vertical piece is as long as the near image is far from the centre, and sits
        // halfway. A near y of 28 gives a size of (30, 28) placed at y 14 for the top or -14 for
        // the bottom.
        float offset = Mathf.Abs(nearImage.myTransform.localPosition.y);
        verticalResizable.Image.SetImageSize(new Vector2(_resizableLength, offset));
        if (_isLeft) 
        {
            verticalResizable.myTransform.localEulerAngles = new Vector3(0, 0, 180);
        }
        float yOffset = (offset / 2.0f)  * (isTop ? 1 : -1);
        verticalResizable.myTransform.localPosition = new Vector3(_verticalResizableOffset, yOffset, 0);
    }
    
    void UpdateHorizontalLength(Container farImage, Container horizontalResizable) 
    {
        // The horizontal piece stops 10 units short of the far image and sits at half that length:
        // a far x of 44 gives length 34 at x 17.
        float offset = farImage.myTransform.localPosition.x - 10;  //image is too close
        horizontalResizable.Image.SetImageSize(new Vector2(offset, _resizableLength));
        float xOffset = (offset / 2.0f);
        horizontalResizable.myTransform.localPosition = new Vector3(xOffset, _horizontalResizableOffset, 0);
    }
    #endregion
}
