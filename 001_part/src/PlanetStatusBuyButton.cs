/*
 * Buy button on a planet panel that starts a store purchase for the panel's product and logs the
 * attempt and the outcome to GlobalStats. On success it leaves the purchase menu according to how
 * it was entered. The product is copied from the parent MenuPurchasePlanetStatus at wake-up.
 * Handlers on the static PurchaseManager events are attached only from a tap until the first
 * success or rejection.
 */
using UnityEngine;

public class PlanetStatusBuyButton : ButtonBase
{
	private StoreProducts _productToBuy = StoreProducts.BlackPlanet;
	
    public override void WakeUp_DontCallMeManually()
    {
		base.WakeUp_DontCallMeManually();
		
		// The parent transform must carry MenuPurchasePlanetStatus; that panel wakes this button
		// under its own transform.
		MenuPurchasePlanetStatus planetStatus = myTransform.parent.gameObject.GetComponent<MenuPurchasePlanetStatus>();
		_productToBuy = planetStatus.ProductToBuy;
	}
	
	protected override void Action()
	{
		// Handlers are attached before PurchasePlanet, so an outcome raised during that call is
		// still caught.
		PurchaseManager.PurchasePlanetSucceeded += OnPurchaseCompleted;
		PurchaseManager.PurchasePlanetRejected += OnPurchaseRejected;

		// A product outside the three planets is still bought, just without a log entry.
		switch (_productToBuy)
		{
			case StoreProducts.RedPlanet:
				GlobalStats.Log(FlurryEvents.RedPlanetTry2Buy, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
				break;
			case StoreProducts.BrownPlanet:
				GlobalStats.Log(FlurryEvents.BrownPlanetTry2Buy, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
				break;
			case StoreProducts.BlackPlanet:
				GlobalStats.Log(FlurryEvents.BlackPlanetTry2Buy, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
				break;
		}
		
		PurchaseManager.PurchasePlanet(_productToBuy);
	}
	
	private void OnPurchaseCompleted()
	{
		// Both handlers detach on either outcome, so one tap gets one response and later purchases
		// do not rerun this.
		PurchaseManager.PurchasePlanetSucceeded -= OnPurchaseCompleted;
		PurchaseManager.PurchasePlanetRejected -= OnPurchaseRejected;
		
		switch (_productToBuy)
		{
			case StoreProducts.RedPlanet:
				GlobalStats.Log(FlurryEvents.RedPlanetPurchased, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
				break;
			case StoreProducts.BrownPlanet:
				GlobalStats.Log(FlurryEvents.BrownPlanetPurchased, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
				break;
			case StoreProducts.BlackPlanet:
				GlobalStats.Log(FlurryEvents.BlackPlanetPurchased, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
				break;
		}

		// Coming from the main menu, the purchase menu is repainted in place. From either
		// mission-selection entry, it is swapped for MenuMissions. Any other Preceeder gets no
		// navigation.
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

	private void OnPurchaseRejected()
	{
		PurchaseManager.PurchasePlanetSucceeded -= OnPurchaseCompleted;
		PurchaseManager.PurchasePlanetRejected -= OnPurchaseRejected;
	}
}
