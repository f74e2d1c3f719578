// Stand-in for the native side of the Prime31-style plug-ins (Etcetera, SocialNetworking,
// StoreKit, Amazon IAP): their answers reach the game later, in the player loop, the way
// UnitySendMessage delivers them to the plug-in managers. Not a type of any plug-in.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the answers the plug-ins send back and delivers them in its Update, so an answer never
/// arrives inside the call that asked for it.
/// </summary>
internal sealed class PluginCallbacks : MonoBehaviour
{
    private static PluginCallbacks _instance;

    private static readonly List<Action> _pending = new List<Action>();

    /// <summary>
    /// Queues an answer for the next Update; creates the carrier object (kept across scene
    /// loads) when there is none.
    /// </summary>
    public static void Post(Action answer)
    {
        _pending.Add(answer);

        if (_instance == null)
        {
            GameObject holder = new GameObject("PluginCallbacks");
            DontDestroyOnLoad(holder);
            _instance = holder.AddComponent<PluginCallbacks>();
        }
    }

    private void Update()
    {
        if (_pending.Count == 0)
        {
            return;
        }

        // Answers queued while these run wait for the next Update.
        Action[] answers = _pending.ToArray();
        _pending.Clear();
        foreach (Action answer in answers)
        {
            answer();
        }
    }
}
