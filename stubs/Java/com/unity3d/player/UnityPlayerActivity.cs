// Stands in for the game's Android activity (UnityPlayer.currentActivity): its window manager, and
// the offerwall set-up call that the game's activity takes.
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayerActivity
    {
        private readonly android.view.WindowManager _windowManager = new android.view.WindowManager();

        public android.view.WindowManager getWindowManager()
        {
            return _windowManager;
        }

        /// <summary>
        /// Gives the offerwall its app id. There is no offerwall service here to configure.
        /// </summary>
        public void setAppId(string appId)
        {
            Debug.Log("Activity: offerwall app id " + appId);
        }
    }
}
