// Stand-in for KontagentBinding of the Prime31 Kontagent analytics plug-in: it prints what it is
// sent and sends nothing.
using System.Collections.Generic;
using UnityEngine;

public class KontagentBinding
{
    public static void startSession(string apiKey, bool testMode)
    {
        Debug.Log("KontagentBinding.startSession: " + apiKey + ", test mode " + testMode);
    }

    /// <summary>
    /// Null sends the device's own information only.
    /// </summary>
    public static void sendDeviceInformation(Dictionary<string, string> customProperties)
    {
        string properties = string.Empty;
        if (customProperties != null)
        {
            foreach (KeyValuePair<string, string> pair in customProperties)
            {
                properties += " " + pair.Key + "=" + pair.Value;
            }
        }
        Debug.Log("KontagentBinding.sendDeviceInformation" + properties);
    }
}
