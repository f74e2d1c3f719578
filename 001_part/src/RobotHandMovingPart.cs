/*
 * Animates a sliding arm segment: one moving image with two gear images attached. SlideOut and
 * SlideIn tween the moving image along x with iTween, and completion raises SlidedOut or SlidedIn.
 * Each frame the segment follows its Anchor's socket. It places its own Socket at the side edge of
 * the moving image, where the next part attaches. The gear objects are exposed so an attached part
 * can rotate them.
 */
using System;
using System.Collections;
using UnityEngine;

public class RobotHandMovingPart : ContainerComponent, IRobotSlider, ISocketHolder
{
	private static Vector3 _topGearOffset { get { return new Vector3(67, 23, 0) * RobotHand.IPhoneMultiplyer; } }
    private static Vector3 _movingPartOffset { get { return new Vector3(-141, 0, 0) * RobotHand.IPhoneMultiplyer; } }
	[SerializeField] private GameObject _movingPartImagePrefab = null;
	[SerializeField] private GameObject _gearImagePrefab = null;
	private static Vector3 _bottomGearOffset { get { return new Vector3(82, -22) * RobotHand.IPhoneMultiplyer; } }
	private bool _isLeft = false;
	private Transform _socket = null;
	private Container _movingPartImage;
	private Container _topGearImage;
	private Container _bottomGearImage;

    public event EventHandler<EventArgs> SlidedOut;
    
    public event EventHandler<EventArgs> SlidedIn;

	public GameObject GameObject
	{
		get { return gameObject; }
	}
	
	public ISocketHolder Anchor { get; set; }
    
	public bool IsLetf
	{
		get { return _isLeft; }
		set { _isLeft = value; }
	}
	
	/// <summary>
	/// Only valid after Init. With an image width of 100 at x 0, the socket sits at x 50 when left
	/// and at -50 otherwise.
	/// </summary>
	public Transform Socket
	{
		get
		{
			if (_socket == null) 
			{
				_socket = ObjectPool.GetDummy();
			}
			
            Vector3 targetPosition = _movingPartImage.myTransform.position;
            if (_isLeft)
            {
                targetPosition.x += _movingPartImage.Image.width / 2.0f;
            } 
            else 
            {
                targetPosition.x -= _movingPartImage.Image.width / 2.0f;
            }
            
			_socket.position = targetPosition;
			return _socket;
		}
	}
    
	public GameObject TopGear 
	{
		get { return _topGearImage.myGameObject; }
	}
    
	public GameObject BottomGearGear 
	{
		get { return _bottomGearImage.myGameObject; }
	}
	
	/// <summary>
	/// The gears are children of the moving image, so they travel with it. The bottom gear starts
	/// turned 180 degrees about z.
	/// </summary>
	public override void Init_DontCallMeManually()
	{
        _movingPartImage = ObjectPool.Get(_movingPartImagePrefab);
		_movingPartImage.WakeUp(myTransform, _movingPartOffset);
		
		_topGearImage = ObjectPool.Get(_gearImagePrefab);
		_topGearImage.WakeUp(_movingPartImage.myTransform, _topGearOffset);
		
		 _bottomGearImage = ObjectPool.Get(_gearImagePrefab);
		_bottomGearImage.WakeUp(_movingPartImage.myTransform, _bottomGearOffset);
		_bottomGearImage.myTransform.localEulerAngles = new Vector3(0, 0, 180);
	}
	
	public override void WakeUp_DontCallMeManually()
	{
	}
	
	public override void Hibernate_DontCallMeManually()
	{
	}
    
	/// <summary>
	/// The target is absolute, the default offset plus offset.x, and only x is used. With a
	/// multiplier of 1 and offset.x of 60, the image goes to x -81.
	/// </summary>
	public void SlideOut(float time, Vector2 offset)
	{
		iTween.Stop(_movingPartImage.myGameObject);
		
		Vector3 to = new Vector3(_movingPartOffset.x + offset.x, 0, 0);
		
		Hashtable h = new Hashtable();
		h.Add("position", to);
		h.Add("time", time);
		h.Add("easetype", iTween.EaseType.easeOutQuad);
		h.Add("islocal", true);
		h.Add("ignoretimescale", true);
		h.Add("oncomplete", "OnSlideOutComplete");
		h.Add("oncompletetarget", gameObject);
		iTween.MoveTo(_movingPartImage.myGameObject, h);
	}
    
	/// <summary>
	/// Returns to the default offset, easing in where SlideOut eases out.
	/// </summary>
	public void SlideIn(float time)
	{
		iTween.Stop(_movingPartImage.myGameObject);
		
		Vector3 to = new Vector3(_movingPartOffset.x, 0, 0);
		
		Hashtable h = new Hashtable();
		h.Add("position" , to);
		h.Add("time", time);
		h.Add("easetype", iTween.EaseType.easeInQuad);
		h.Add("islocal", true);
		h.Add("ignoretimescale", true);
		h.Add("oncomplete", "OnSlideInComplete");
		h.Add("oncompletetarget", gameObject);
		iTween.MoveTo(_movingPartImage.myGameObject, h);
	}
    
	public void OnSlideOutComplete()
	{
		if (SlidedOut != null)
		{
			SlidedOut(this, EventArgs.Empty);
		}
	}
	
	public void OnSlideInComplete()
	{
		if (SlidedIn != null)
		{
			SlidedIn(this, EventArgs.Empty);
		}
	}

	void Update()
	{
		// The gear images stay null until Init runs, hence the checks.
		if (_topGearImage != null) 
		{
			_topGearImage.ImageObject.RequestTransform();
		}
		if (_bottomGearImage != null) 
		{
			_bottomGearImage.ImageObject.RequestTransform();
		}

		if (Anchor == null) 
		{
			return;
		}
		myTransform.position = Anchor.Socket.position;
	}
}
