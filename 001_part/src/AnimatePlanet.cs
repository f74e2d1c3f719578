/*
 * Spins the object about its own up axis each frame, in edit mode too, by deltaTime times
 * RotationSpeedFactor divided by 30.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AnimatePlanet : MonoBehaviour
{
	private Transform m_Transform;
	public float RotationSpeedFactor = 5.0f;

	void Awake()
	{
		m_Transform = this.transform;
	}

	// Update is called once per frame
	void Update ()
	{
		float angle = ((Time.deltaTime * RotationSpeedFactor) / 30f);
		this.transform.RotateAround( m_Transform.up, angle );
	}
}
