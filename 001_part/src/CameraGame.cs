using UnityEngine;

/// <summary>
/// The game camera, on the viewport prefab beside its Camera. In the menu scene it stands at the
/// default menu pose; in a mission a one-finger drag scrolls it over the map unless ScrollLock is
/// set (while a HUD control or a turret being placed holds the finger).
/// </summary>
public class CameraGame : MonoBehaviour
{
    public static Vector3 DefaultMenuPosition = new Vector3(0f, 0f, -30f);
    public static float DefaultMenuFoV = 60f;
    public static bool ScrollLock;

    /// <summary>
    /// World units the camera moves per screen pixel of a drag.
    /// </summary>
    public float ScrollSpeed = 0.05f;

    private static Camera _camera;

    public static Camera Get()
    {
        return _camera;
    }

    public static void resetInMenu()
    {
        _camera.transform.position = DefaultMenuPosition;
        _camera.fieldOfView = DefaultMenuFoV;
    }

    private void Awake()
    {
        _camera = GetComponent<Camera>();
    }

    public void Init()
    {
        ScrollLock = false;
        if (Application.loadedLevel == 0)
        {
            resetInMenu();
        }
    }

    private void Update()
    {
        if (Application.loadedLevel == 0 || ScrollLock || Input.touches.Length != 1)
        {
            return;
        }
        Touch touch = Input.touches[0];
        if (touch.phase == TouchPhase.Moved)
        {
            Vector3 position = transform.position;
            position.x -= touch.deltaPosition.x * ScrollSpeed;
            position.z -= touch.deltaPosition.y * ScrollSpeed;
            transform.position = position;
        }
    }
}
