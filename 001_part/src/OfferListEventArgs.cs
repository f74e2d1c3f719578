using System;
using System.Collections.Generic;

/// <summary>
/// Ids of all items that the offerwall reports unlocked.
/// </summary>
public class OfferListEventArgs : EventArgs
{
    public List<string> UnlockedProducts;
}
