/*
 * Firework salute that waits a random 2 to 10 seconds, launches upward from the bottom of the GUI
 * camera view and falls under gravity. Its particle emitter switches between launch, burst and
 * fade settings, and the burst comes near the top of the arc, where vertical speed is small. Once
 * it drops below the view it waits again and relaunches, so it loops for as long as it exists.
 */
using System;
using UnityEngine;

public class SaluteObject : MonoBehaviour
{
    /// <summary>
    /// Units per second squared; with the unscaled upward start speed of 240, the top of the arc
    /// comes after 6 seconds.
    /// </summary>
    private Vector3 _gravity = new Vector3(0f, -40.0f, 0f);
    /// <summary>
    /// The burst lasts while vertical speed is under 15 either way; with speed 240 and gravity 40
    /// that is about 5.6 to 6.4 seconds after launch.
    /// </summary>
    private float _explosionSpeedModule = 15;

    private Vector3 _speed;

    private float _delay;
    private bool _waitingForReset;
    private bool _isInExplosionState;

    private Camera _cameraGUI;

    /// <summary>
    /// X is later multiplied by a random factor from -0.5 to under 0.5, giving a sideways speed
    /// from -40 to under 40 before iPhone scaling.
    /// </summary>
    private Vector3 _startSpeed { get { return new Vector3(80, 240, 0) * (Main.IsIphoneVersion ? Const.DefaultIPhoneScale : 1); }}

    /// <summary>
    /// The setter applies burst or fade settings only when the value changes, so assigning it every
    /// frame does not reset the emitter.
    /// </summary>
    private bool IsInExplosionState
    {
        get
        {
            return _isInExplosionState;
        }
        set
        {
            if (_isInExplosionState != value)
            {
                _isInExplosionState = value;

                if (_isInExplosionState)
                {
                    SetExplosionConfig();
                }
                else
                {
                    SetFadeConfig();
                }
            }
        }
    }

	/// <summary>
	/// Starts in the waiting state, so the object stays still until its first random delay runs
	/// out.
	/// </summary>
	void Awake () 
    {
	    _cameraGUI = CameraGUI.Get();
        _delay = UnityEngine.Random.Range(2f, 10f);
        _waitingForReset = true;
        SetStartConfig();
        SetRandomPosition(true);
	}
	
	void Update () 
    {
	    if (_waitingForReset)
	    {
	        _delay -= Time.deltaTime;
	        if (_delay < 0f)
	        {
	            _waitingForReset = false;
	            ResetEmitter();
	        }
	    }
	    else
	    {
	        _speed += _gravity * Time.deltaTime;
	        gameObject.transform.position += _speed * Time.deltaTime;
	        // Entering the burst range applies the burst settings once, and leaving it on the way
	        // down switches to the fade settings.
	        IsInExplosionState = Math.Abs(_speed.y) < _explosionSpeedModule;

		    // Once it is more than 10% of the view height below the bottom edge, it goes back to
		    // waiting with a new random delay.
		    if (_cameraGUI.WorldToViewportPoint(gameObject.transform.position).y < -0.1f)
	        {
	            _waitingForReset = true;
                _delay = UnityEngine.Random.Range(2f, 10f);
	        }
	    }
	}

    private void SetStartConfig()
    {
        var particles = gameObject.particleEmitter;
        var animator = gameObject.GetComponent<ParticleAnimator>();

        particles.maxSize = 10;
        particles.minSize = 2;
        particles.rndVelocity = new Vector3(10, 100, 0);
        particles.rndAngularVelocity = 180;
        particles.rndRotation = true;
        particles.maxEnergy = 3;
        particles.minEnergy = 1;
        particles.maxEmission = 30;
        particles.minEmission = 20;

        animator.sizeGrow = 0;
        animator.force = new Vector3(0, -50, 0);
    }

    private void SetExplosionConfig()
    {
        var particles = gameObject.particleEmitter;
        var animator = gameObject.GetComponent<ParticleAnimator>();

        particles.maxSize = 15;
        particles.minSize = 8;
        particles.rndVelocity = new Vector3(120, 120, 0);
        particles.rndAngularVelocity = 180;
        particles.rndRotation = true;
        particles.maxEnergy = 4;
        particles.minEnergy = 2;
        particles.maxEmission = 100;
        particles.minEmission = 100;

        animator.sizeGrow = 0.25f;
        animator.force = new Vector3(0, -50, 0);
    }

    private void SetFadeConfig()
    {
        var particles = gameObject.particleEmitter;
        var animator = gameObject.GetComponent<ParticleAnimator>();

        particles.maxSize = 10;
        particles.minSize = 2;
        particles.rndVelocity = new Vector3(20, 100, 0);
        particles.rndAngularVelocity = 180;
        particles.rndRotation = true;
        particles.maxEnergy = 2;
        particles.minEnergy = 1;
        particles.maxEmission = 3;
        particles.minEmission = 2;

        animator.sizeGrow = 0;
        animator.force = new Vector3(0, -50, 0);
    }

    private void ResetEmitter()
    {
        // The field is set directly, bypassing the setter, so a reset does not apply the fade
        // settings before the start settings.
        _isInExplosionState = false;
        SetStartConfig();
        SetRandomPosition(false);
        _speed = _startSpeed;
        // Random.Range(-100f, 100f) divided by 200 gives a factor from -0.5 to under 0.5.
        _speed.x *= UnityEngine.Random.Range(-100f, 100f) / 200f;
    }

    private void SetRandomPosition(bool isInit)
    {
        // The integer Random.Range(0, 70) returns 0 to 69, so x spans 0.15 to 0.84 of the view
        // width. Y is 0.7 below the bottom edge at init and at the bottom edge on relaunch, 20
        // units in front of the camera.
        var viewportX = 0.15f + UnityEngine.Random.Range(0, 70) / 100f;
        gameObject.transform.position = _cameraGUI.ViewportToWorldPoint(new Vector3(
            viewportX,
            -(isInit ? 0.7f : 0f),
            20));
    }
}
