using UnityEngine;

/// <summary>
/// The rally point by the player's base, on the map. Its position is where units measure their
/// distance to the base; touching it heals the gate (RallyPointPressed), letting go stops the heal
/// sound (RallyPointReleased).
/// </summary>
public class RallyPoint : MonoBehaviour, IColliderController
{
    public static Vector3 RallyPointPosition;

    private void Awake()
    {
        RallyPointPosition = transform.position;
    }

    public void OnTouchDown()
    {
        if (EventManager.RallyPointPressed != null)
        {
            EventManager.RallyPointPressed();
        }
    }

    public void OnTouchUp()
    {
        Release();
    }

    public void OnTouchCancel()
    {
        Release();
    }

    public void OnTouchDrag(TouchEventArgs eventArgs)
    {
    }

    private static void Release()
    {
        if (EventManager.RallyPointReleased != null)
        {
            EventManager.RallyPointReleased();
        }
    }
}
