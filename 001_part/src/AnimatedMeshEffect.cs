/*
 * Spins the object by RotationSpeed degrees per second and returns it to its pool once LifeTime
 * seconds pass.
 */
using UnityEngine;

public class AnimatedMeshEffect : ContainerComponent {

	public Vector3 Scale;
	public Vector3 RotationSpeed;
	public float LifeTime;
	
	private  float _startTime;

	void Update (){
		transform.Rotate( RotationSpeed * Time.deltaTime); 
		if (Time.time - _startTime > LifeTime)
		{
			ReturnToPool();
		}
			
	}				
	
	public  override void Init_DontCallMeManually()
	{
		transform.localScale = Scale;
		_startTime = Time.time;
	}

    public override void WakeUp_DontCallMeManually()
    {
		// This resets the start time, so each pooled reuse gets a full lifetime.
		transform.localScale = Scale;
		_startTime = Time.time;
    }

    public override void Hibernate_DontCallMeManually()
    {
    }
}
