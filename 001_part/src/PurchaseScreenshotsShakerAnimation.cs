/*
 * Counts the serialized delay down each frame and plays the object's animation once, when the
 * delay drops below zero.
 */
using UnityEngine;

public class PurchaseScreenshotsShakerAnimation : MonoBehaviour {
    [SerializeField]
    private float _startTime;

    private bool _started;

    private void Update() {
        if (!_started) {
            _startTime -= Time.deltaTime;
            if (_startTime < 0) {
                gameObject.animation.Play();
                _started = true;
            }
        }
    }
}
