using UnityEngine;

/// <summary>
/// Tells which device the game runs on.
/// </summary>
public class DeviceVersionChecker
{
    public static readonly DeviceVersionChecker Instance = new DeviceVersionChecker();

    /// <summary>
    /// The device model as the system names it, e.g. "iPad2,1".
    /// </summary>
    public string StringDeviceVersion;

    private DeviceVersionChecker()
    {
        StringDeviceVersion = SystemInfo.deviceModel;
    }
}
