// Stands in for the offerwall (com.renbemex.totaldefense.SPUnlock, the SponsorPay unlock bridge of
// the game's Android build). There is no offerwall service here: no offer is ever unlocked. The
// item status request is answered, as on the device, by UnitySendMessage to the listener object.
using System.Collections.Generic;
using com.unity3d.player;
using UnityEngine;

namespace com.renbemex.totaldefense
{
    public class SPUnlock
    {
        private string _listenerObjectName;
        private readonly List<string> _itemIds = new List<string>();

        public void setListenerObjectName(string name)
        {
            _listenerObjectName = name;
        }

        /// <summary>
        /// App id, user id and security token identify the app and player to the offerwall
        /// service, which is not here.
        /// </summary>
        public void setAppId(string appId)
        {
        }

        public void setUserId(string userId)
        {
        }

        public void setSecurityToken(string securityToken)
        {
        }

        /// <summary>
        /// The wall would show the offers that unlock the item; here it has none. The item is known
        /// from now on, locked.
        /// </summary>
        public void launchUnlockOfferWall(string itemId, string itemName)
        {
            Debug.Log(string.Format("SPUnlock: offer wall for {0} ({1}): no offers", itemId, itemName));
            if (!_itemIds.Contains(itemId))
            {
                _itemIds.Add(itemId);
            }
        }

        public void requestItemsStatus()
        {
            UnityPlayer.UnitySendMessage(_listenerObjectName, "onSPUnlockItemsStatusResponseReceived", "REQUEST_RESULT_SUCCESS");
        }

        public string[] getUnlockItemIDs()
        {
            return _itemIds.ToArray();
        }

        public bool getUnlockStatusForItem(string itemId)
        {
            return false;
        }
    }
}
