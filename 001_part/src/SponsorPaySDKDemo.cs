/*
 * Bridges the game's IOfferwall interface to a Java unlock object that is driven through Unity's
 * JNI wrappers. Start stores the singleton and gives the current Android activity the app id. The
 * unlock object is created on first use, and its credentials are set again before every launch or
 * status request. OfferItem remembers the requested item and opens the offer wall for it. The
 * status-response handler turns the Java item list into the GotOfferList, OfferSucceeded and
 * OfferFailed events. On any platform other than Android, every entry point returns before
 * touching Java objects.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

// SponsorPay offerwall unlock items. These items are to be configured in the SponsorPay adminpanel.
public enum OfferwallUnlockItems
{
    /// <summary>
    /// Each member's name, obtained through ToString, is the item ID sent to the offer wall and
    /// compared with the IDs it returns, so renaming a member changes that ID.
    /// </summary>
    CallReaper,
    GATE_RESTORATION_PACK,
    RED_PLANET,
    BROWN_PLANET,
    BLACK_PLANET
};

public class SponsorPaySDKDemo : MonoBehaviour, IOfferwall
{
    private AndroidJavaObject _androidActivity = null;
    /// <summary>
    /// Stays null until updateSPUnlock first creates it through initSPUnlock.
    /// </summary>
    private AndroidJavaObject _spUnlock = null;

    /// <summary>
    /// Keeps the enum default, the first member, until OfferItem assigns a value.
    /// </summary>
    private OfferwallUnlockItems _unlockItemId;
    private bool _isAnyOfferInProgress = false;
    private string _unlockItemName = string.Empty;

    // SponsorPay app credentials
    private string _appId = "YOUR_APP_ID";
    private string _securityToken = "YOUR_SECURITY_TOKEN";

    // Singleton implementation of keeping an instance of this handler's reference
    private static SponsorPaySDKDemo _instance = null;
    public static SponsorPaySDKDemo Instance
    {
        get
        {
            return _instance;
        }
    }

    // Component has been instantiated
    void Start()
    {
        // Assigned before the platform check, so Instance is available on every platform.
        _instance = this;
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        // The current thread is attached before any JNI call that follows.
        AndroidJNI.AttachCurrentThread();
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        _androidActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        _androidActivity.Call("setAppId", _appId);
    }

    private void initSPUnlock()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        // Instantiate SPUnlock for Android
        _spUnlock = new AndroidJavaObject("com.renbemex.totaldefense.SPUnlock");
        _spUnlock.Call("setListenerObjectName", "MonetizationListener");
    }

    private void updateSPUnlock()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        if (_spUnlock == null)
        {
            initSPUnlock();
        }
        _spUnlock.Call("setAppId", _appId);
        // The device's unique identifier serves as the user ID.
        _spUnlock.Call("setUserId", SystemInfo.deviceUniqueIdentifier);
        _spUnlock.Call("setSecurityToken", _securityToken);
    }

    private void launchSPUnlockOfferWall()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        updateSPUnlock();
        // The enum name is passed as the item ID, together with the stored display name.
        _spUnlock.Call("launchUnlockOfferWall", _unlockItemId.ToString(), _unlockItemName);
    }
    
    private void requestSPUnlockItemsStatus()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        updateSPUnlock();
        _spUnlock.Call("requestItemsStatus");
    }
    
    private void onSPUnlockItemsStatusResponseReceived(string message)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        bool succeeded = message.Equals("REQUEST_RESULT_SUCCESS");
        // Reads from _spUnlock, so a launch or status request must already have created it.
        string[] items = _spUnlock.Call<string[]>("getUnlockItemIDs");
        
        if (succeeded && items != null)
        {
            // Get list of unlocked products
            List<string> unlockedProducts = items.Where(x => _spUnlock.Call<bool>("getUnlockStatusForItem", x)).ToList();
            RaiseGotOfferList(unlockedProducts);

            // Success requires the currently requested item, not just any unlocked item.
            if (items.Any(x => !string.IsNullOrEmpty(x) && x == _unlockItemId.ToString() && _spUnlock.Call<bool>("getUnlockStatusForItem", x)))
            {
                RaiseOfferSucceeded(_unlockItemId);
            }
            else
            {
                RaiseOfferFailed();
            }
        }
        else
        {
            // A message other than the success constant, or a null item array, fails the request
            // without raising GotOfferList.
            RaiseOfferFailed();
        }
    }

    /// <summary>
    /// Raise event OfferListSucceeded.
    /// </summary>
    /// <param name="succeededOffers"></param>
    protected void RaiseGotOfferList(List<string> succeededOffers)
    {
        // An event with no subscribers is null, so each raise method checks for null before
        // invoking.
        if (GotOfferList != null)
        {
            GotOfferList(this, new OfferListEventArgs()
            {
                UnlockedProducts = succeededOffers
            });
        }
    }

    /// <summary>
    /// Raise event OfferSucceeded.
    /// </summary>
    protected void RaiseOfferSucceeded(OfferwallUnlockItems item)
    {
        if (OfferSucceeded != null)
        {
            OfferSucceeded(this, new OfferEventArgs()
            {
                UnlockedItem = item
            });
        }
    }

    /// <summary>
    /// Raise event OfferFailed.
    /// </summary>
    protected void RaiseOfferFailed()
    {
        if (OfferFailed != null)
        {
            OfferFailed(this, EventArgs.Empty);
        }
    }
    
    /// <summary>
    /// Occurs when offer failed.
    /// </summary>
    public event EventHandler<EventArgs> OfferFailed;

    /// <summary>
    /// Occurs when offer succeeded.
    /// </summary>
    public event EventHandler<OfferEventArgs> OfferSucceeded;

    /// <summary>
    /// Occurs when offer list received.
    /// </summary>
    public event EventHandler<OfferListEventArgs> GotOfferList;

    #region IOfferwall implementation

    public void OfferItem(OfferwallUnlockItems item)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        // Stored first because launchSPUnlockOfferWall reads the item from this field.
        _unlockItemId = item;
        launchSPUnlockOfferWall();
    }

    public void OfferRequestItemStatus()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        requestSPUnlockItemsStatus();
    }

    #endregion
}
