/*
 * Implements IColliderController with empty handlers, so the object carrying it ignores every
 * touch event and hit point.
 */
using UnityEngine;

public class DebugUnitCollider : MonoBehaviour, IColliderController {

	void Start () {
	
	}
	
    public void OnTouchUp()
    {
    }

    public void OnTouchDown()
    {
    }

    public void OnTouchDrag(TouchEventArgs eventArgs)
    {
    }

    public void OnTouchCancel()
    {
    }

    public void WorldPointOfHit(Vector3 worldPoint)
    {
    }
}
