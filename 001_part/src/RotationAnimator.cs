/*
 * Spins the object about its Y axis at _frequency turns per second, positive for left and negative
 * otherwise.
 */
using UnityEngine;

public class RotationAnimator : MonoBehaviour {

    [SerializeField]
    private RotationDirection _direction;
    [SerializeField]
    private float _frequency = 1.0f;

    private float _angleDelta;

    void Start()
    {
        // E.g. frequency 0.5 gives 180 degrees per second.
        _angleDelta = 360*_frequency;
    }

    void Update () 
    {
	    var newAngle = transform.eulerAngles;
        var deltaAngle = Time.deltaTime * _angleDelta * (_direction == RotationDirection.left ? 1 : -1);
        newAngle.y = Mathf.Clamp(newAngle.y + deltaAngle, -360, 360);
        transform.eulerAngles = newAngle;
    }
}
