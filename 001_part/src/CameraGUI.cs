using UnityEngine;

/// <summary>
/// The camera that draws the GUI (layers 8 and 9): the Camera on the scene object named
/// "CameraGUI".
/// </summary>
public static class CameraGUI
{
    private static Camera _camera;

    /// <summary>
    /// The GUI camera of the current scene, or null when the scene has none.
    /// </summary>
    public static Camera Get()
    {
        // The cached camera goes with its scene, so a new scene's camera is looked up again.
        if (_camera == null)
        {
            GameObject holder = GameObject.Find("CameraGUI");
            _camera = holder != null ? holder.GetComponent<Camera>() : null;
        }
        return _camera;
    }
}
