/*
 * The static constructor runs once, before the class is first used. On Android it gets Unity's
 * current activity and passes it, with a key, to the BugSense setup call.
 */
using UnityEngine;

public class BugSenseWrapper : MonoBehaviour
{
	static BugSenseWrapper() 
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaObject currentActivity;
			using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
      {
        currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
      }
      using(AndroidJavaClass bugSenseHandler = new AndroidJavaClass("com.bugsense.trace.BugSenseHandler"))
      {
        bugSenseHandler.CallStatic<bool>("setup", currentActivity,  "YOUR_BUGSENSE_API_KEY");
      }
		}
	}
	
	void Start () 
	{
		
	
	}
}
