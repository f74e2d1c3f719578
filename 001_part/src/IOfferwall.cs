using System;

/// <summary>
/// An offerwall: the player completes an offer and the wall unlocks an item. OfferItem opens the
/// wall for an item; OfferRequestItemStatus asks which items are unlocked and answers through the
/// events.
/// </summary>
public interface IOfferwall
{
    event EventHandler<OfferListEventArgs> GotOfferList;
    event EventHandler<EventArgs> OfferFailed;
    event EventHandler<OfferEventArgs> OfferSucceeded;

    void OfferItem(OfferwallUnlockItems item);
    void OfferRequestItemStatus();
}
