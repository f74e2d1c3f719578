using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands the touches of each frame to the GUI and to the scene objects touched. It sits on an
/// object of the GUI or viewport prefab.
/// <para>GUI: every touch goes to the live buttons, then to myGUI.ProcessTouch, in GUI units, one per pixel of a reference
/// screen Const.ScreenHeight (768) high: position * 768 / Screen.height (origin bottom left).</para>
/// <para>Scene: a touch that begins on an IColliderController takes that object: OnTouchDown, then
/// OnTouchDrag while the finger moves, OnTouchUp when it lifts, OnTouchCancel when the touch is
/// cancelled. An object is under the finger when the touch falls within the screen circle of its
/// world position and radius (half its largest localScale component, a unit sphere) as the game
/// camera sees it; of several, the nearest to the camera takes the touch.</para>
/// </summary>
public class FingerManager : MonoBehaviour
{
    private static bool _blocked;

    /// <summary>
    /// The object each finger took when it touched down, by finger id.
    /// </summary>
    private readonly Dictionary<int, IColliderController> _touchedControllers = new Dictionary<int, IColliderController>();

    /// <summary>
    /// Where each finger touched down, in screen pixels, by finger id.
    /// </summary>
    private readonly Dictionary<int, Vector2> _touchDownPositions = new Dictionary<int, Vector2>();

    /// <summary>
    /// Stops handing touches on (myGUI.BlockInterface); objects holding a touch get OnTouchCancel.
    /// </summary>
    public static void BlockFingerManager()
    {
        _blocked = true;
    }

    public static void UnblockFingerManager()
    {
        _blocked = false;
    }

    private void Update()
    {
        if (_blocked)
        {
            CancelTouches();
            return;
        }

        foreach (Touch touch in Input.touches)
        {
            // myGUI looks its instance up by name until the GUI has started, so touches wait for it.
            if (myGUI.Initialized)
            {
                Vector2 guiPosition = touch.position * Const.ScreenHeight / Screen.height;
                ProcessButtonTouch(guiPosition, touch.phase);
                myGUI.ProcessTouch(guiPosition, touch.phase);
            }
            ProcessColliderTouch(touch);
        }
    }

    /// <summary>
    /// Each live button whose menu takes touches (active and not blocked) gets the touch first, so
    /// the menus see which button it pressed.
    /// </summary>
    private static void ProcessButtonTouch(Vector2 guiPosition, TouchPhase phase)
    {
        foreach (Object found in FindObjectsOfType(typeof(ButtonBase)))
        {
            var button = (ButtonBase)found;
            if (button.ParentContainer != null && button.ParentContainer.alive &&
                (button.ParentMenu == null || button.ParentMenu.ReceivesTouches))
            {
                button.ProcessTouch(guiPosition, phase);
            }
        }
    }

    private void ProcessColliderTouch(Touch touch)
    {
        IColliderController controller;

        switch (touch.phase)
        {
            case TouchPhase.Began:
                controller = FindControllerAt(touch.position);
                if (controller != null)
                {
                    _touchedControllers[touch.fingerId] = controller;
                    _touchDownPositions[touch.fingerId] = touch.position;
                    controller.OnTouchDown();
                }
                break;

            case TouchPhase.Moved:
                if (_touchedControllers.TryGetValue(touch.fingerId, out controller))
                {
                    controller.OnTouchDrag(new TouchEventArgs(touch.position - _touchDownPositions[touch.fingerId]));
                }
                break;

            case TouchPhase.Ended:
                if (_touchedControllers.TryGetValue(touch.fingerId, out controller))
                {
                    ReleaseFinger(touch.fingerId);
                    controller.OnTouchUp();
                }
                break;

            case TouchPhase.Canceled:
                if (_touchedControllers.TryGetValue(touch.fingerId, out controller))
                {
                    ReleaseFinger(touch.fingerId);
                    controller.OnTouchCancel();
                }
                break;
        }
    }

    private void ReleaseFinger(int fingerId)
    {
        _touchedControllers.Remove(fingerId);
        _touchDownPositions.Remove(fingerId);
    }

    private void CancelTouches()
    {
        if (_touchedControllers.Count == 0)
        {
            return;
        }

        var controllers = new List<IColliderController>(_touchedControllers.Values);
        _touchedControllers.Clear();
        _touchDownPositions.Clear();
        foreach (IColliderController controller in controllers)
        {
            controller.OnTouchCancel();
        }
    }

    /// <summary>
    /// The IColliderController under the screen point nearest to the game camera, or null.
    /// </summary>
    private static IColliderController FindControllerAt(Vector2 screenPosition)
    {
        Camera gameCamera = CameraGame.Get();
        if (gameCamera == null)
        {
            return null;
        }

        IColliderController nearest = null;
        float nearestDepth = float.MaxValue;

        foreach (Object found in FindObjectsOfType(typeof(MonoBehaviour)))
        {
            var controller = found as IColliderController;
            if (controller == null)
            {
                continue;
            }

            Transform colliderTransform = ((MonoBehaviour)found).transform;
            Vector3 center = gameCamera.WorldToViewportPoint(colliderTransform.position);
            // Objects behind the camera are not seen.
            if (center.z <= 0f || center.z >= nearestDepth)
            {
                continue;
            }

            Vector3 scale = colliderTransform.localScale;
            float radius = 0.5f * Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
            // A point on the sphere's rim, as seen from the camera, gives the radius on screen.
            Vector3 rim = gameCamera.WorldToViewportPoint(colliderTransform.position + gameCamera.transform.up * radius);

            Vector2 centerOnScreen = ViewportToScreen(center);
            float radiusOnScreen = (ViewportToScreen(rim) - centerOnScreen).magnitude;

            if ((screenPosition - centerOnScreen).magnitude <= radiusOnScreen)
            {
                nearest = controller;
                nearestDepth = center.z;
            }
        }

        return nearest;
    }

    private static Vector2 ViewportToScreen(Vector3 viewportPoint)
    {
        return new Vector2(viewportPoint.x * Screen.width, viewportPoint.y * Screen.height);
    }
}
