/*
 * Offer button on a planet panel that unlocks the panel's planet through an offerwall instead of
 * payment. It copies the product from the parent MenuPurchasePlanetStatus at wake-up and maps it
 * to an OfferwallUnlockItems value when tapped. It then listens to PurchaseManager's static offer
 * events until the first success or failure, logging each step to GlobalStats.
 */
using UnityEngine;

public class PlanetStatusUnlockButton : ButtonBase
{
	private StoreProducts _productToBuy = StoreProducts.BlackPlanet;

    public override void WakeUp_DontCallMeManually()
    {
		base.WakeUp_DontCallMeManually();
		
		// Same lookup as the buy button: the parent transform must hold MenuPurchasePlanetStatus.
		MenuPurchasePlanetStatus planetStatus = myTransform.parent.gameObject.GetComponent<MenuPurchasePlanetStatus>();
		_productToBuy = planetStatus.ProductToBuy;
	}
	
	protected override void Action()
	{
		// Logging, subscription and the offer start all sit inside each case. A product outside
		// the three planets therefore does nothing at all: no log, no handlers and no offer.
		switch (_productToBuy)
		{
			case StoreProducts.RedPlanet:
				GlobalStats.Log(FlurryEvents.RedPlanetTry2Offer, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
				// Attached before StartPlanetOffer, so an outcome raised inside that call is not
				// missed.
				PurchaseManager.OfferSucceeded += OnFreeUnlockCompleted;
				PurchaseManager.OfferFailed += OnFreeUnlockRejected;
				PurchaseManager.StartPlanetOffer(OfferwallUnlockItems.RED_PLANET);
				break;
			case StoreProducts.BrownPlanet:
				GlobalStats.Log(FlurryEvents.BrownPlanetTry2Offer, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
				PurchaseManager.OfferSucceeded += OnFreeUnlockCompleted;
				PurchaseManager.OfferFailed += OnFreeUnlockRejected;
				PurchaseManager.StartPlanetOffer(OfferwallUnlockItems.BROWN_PLANET);
				break;
			case StoreProducts.BlackPlanet:
				GlobalStats.Log(FlurryEvents.BlackPlanetTry2Offer, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
				PurchaseManager.OfferSucceeded += OnFreeUnlockCompleted;
				PurchaseManager.OfferFailed += OnFreeUnlockRejected;
				PurchaseManager.StartPlanetOffer(OfferwallUnlockItems.BLACK_PLANET);
				break;
		}
	}
	
	private void OnFreeUnlockCompleted()
	{
		// Both handlers detach on either outcome. Because the events are static, a handler left
		// attached would fire again on a later offer.
		PurchaseManager.OfferSucceeded -= OnFreeUnlockCompleted;
		PurchaseManager.OfferFailed -= OnFreeUnlockRejected;
		
		switch (_productToBuy)
		{
			case StoreProducts.RedPlanet:
				GlobalStats.Log(FlurryEvents.RedPlanetOfferSucceeded, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
				break;
			case StoreProducts.BrownPlanet:
				GlobalStats.Log(FlurryEvents.BrownPlanetOfferSucceeded, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
				break;
			case StoreProducts.BlackPlanet:
				GlobalStats.Log(FlurryEvents.BlackPlanetOfferSucceeded, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
				break;
		}

		// Navigation matches the buy button: repaint from the main menu, or switch to MenuMissions
		// from either mission-selection entry.
		switch (MenuPurchase.CurrentPreceeder)
		{
			case MenuPurchase.Preceeder.MainMenu:
				MenuPurchase.Repaint();
				break;
			case MenuPurchase.Preceeder.MenuMissionSelectionOnFirstSeen:
				myGUI.HideMenu("MenuPurchase");
				myGUI.ShowMenu("MenuMissions");
				break;
			case MenuPurchase.Preceeder.MenuMissionSelectionOnTryPlay:
				myGUI.HideMenu("MenuPurchase");
				myGUI.ShowMenu("MenuMissions");
				break;
		}
	}

	private void OnFreeUnlockRejected()
	{
		PurchaseManager.OfferSucceeded -= OnFreeUnlockCompleted;
		PurchaseManager.OfferFailed -= OnFreeUnlockRejected;
	}
}
