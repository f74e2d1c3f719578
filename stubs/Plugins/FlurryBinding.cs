// Stand-in for FlurryBinding of the Prime31 Flurry analytics plug-in: it prints what it is sent
// and sends nothing.
using System.Collections.Generic;
using UnityEngine;

public class FlurryBinding
{
    public static void startSession(string apiKey)
    {
        Debug.Log("FlurryBinding.startSession: " + apiKey);
    }

    public static void endSession()
    {
        Debug.Log("FlurryBinding.endSession");
    }

    public static void enableAppCircle(string appCircleName)
    {
        Debug.Log("FlurryBinding.enableAppCircle: " + appCircleName);
    }

    /// <summary>
    /// isTimed is ignored here; in Flurry, a timed event keeps running until the game ends it.
    /// </summary>
    public static void logEvent(string eventName, bool isTimed)
    {
        Debug.Log("FlurryBinding.logEvent: " + eventName);
    }

    public static void logEventWithParameters(string eventName, Dictionary<string, string> parameters, bool isTimed)
    {
        var pairs = new List<string>();
        foreach (var pair in parameters)
        {
            pairs.Add(pair.Key + "=" + pair.Value);
        }
        Debug.Log("FlurryBinding.logEventWithParameters: " + eventName + " " + string.Join(", ", pairs.ToArray()));
    }
}
