// Stands in for the Java class com.unity3d.player.UnityPlayer of the Android player: the current
// activity, and UnitySendMessage, by which the Java plug-ins call back into scripts.
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();

        /// <summary>
        /// Calls the method on the named GameObject with the message, as GameObject.SendMessage.
        /// As on the device, a missing object is only logged.
        /// </summary>
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            GameObject target = GameObject.Find(objectName);
            if (target == null)
            {
                Debug.Log(string.Format("UnitySendMessage: object {0} not found, {1}({2}) not sent", objectName, methodName, message));
                return;
            }
            target.SendMessage(methodName, message);
        }
    }
}
