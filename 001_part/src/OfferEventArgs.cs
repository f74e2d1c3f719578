using System;

/// <summary>
/// The item that the offerwall unlocked.
/// </summary>
public class OfferEventArgs : EventArgs
{
    public OfferwallUnlockItems UnlockedItem;
}
