/*
 * Spins the object about its Z axis at _frequency turns per second, positive for left and negative
 * for any other direction.
 */
using UnityEngine;

public class RotationAnimator1 : MonoBehaviour
{
    [SerializeField]
    private RotationDirection _direction;
    [SerializeField]
    private float _frequency = 1.0f;

    private float _angleDelta;

    void Start()
    {
        // Frequency 2 gives 720 degrees per second.
        _angleDelta = 360 * _frequency;
    }

    void Update()
    {
        var newAngle = transform.eulerAngles;
        var deltaAngle = Time.deltaTime * _angleDelta * (_direction == RotationDirection.left ? 1 : -1);
        newAngle.z = Mathf.Clamp(newAngle.z + deltaAngle, -360, 360);
        transform.eulerAngles = newAngle;
    }
}
