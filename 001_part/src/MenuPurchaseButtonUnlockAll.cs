/*
 * A button that buys all planets in one purchase, and that locks itself when everything is already
 * bought. It subscribes to the purchase manager's success and rejection events just before
 * starting the purchase. It removes both handlers on either outcome, so no subscription lingers
 * once the purchase resolves.
 */
using UnityEngine;

public class MenuPurchaseButtonUnlockAll : ButtonBase {
    public override void WakeUp_DontCallMeManually() {
        base.WakeUp_DontCallMeManually();
        if (PurchaseManager.IsAllPlanetsPurchased()) {
            State = ButtonState.Locked;
        }
    }
    protected override void Action() {
        // Checks again at press time, since the locked state is set only on wake-up.
        if (PurchaseManager.IsAllPlanetsPurchased()) {
            return;
        }

        GlobalStats.Log(FlurryEvents.AllPlanetsTry2Buy, new[] { "placeToShow", MenuPurchase.CurrentPreceeder.ToString() });

        // Subscribing before PurchasePlanet means an outcome raised during that call is still
        // caught.
        PurchaseManager.PurchasePlanetSucceeded += OnPurchaseSucceeded;
        PurchaseManager.PurchasePlanetRejected += OnPurchaseRejected;
        PurchaseManager.PurchasePlanet(StoreProducts.AllPlanets);
    }
    private void OnPurchaseSucceeded() {
        // Both handlers are removed on success, so a later purchase elsewhere does not trigger
        // this navigation again.
        PurchaseManager.PurchasePlanetSucceeded -= OnPurchaseSucceeded;
        PurchaseManager.PurchasePlanetRejected -= OnPurchaseRejected;
        GlobalStats.Log(FlurryEvents.AllPlanetsPurchased, new[] { "placeToShow", MenuPurchase.CurrentPreceeder.ToString() });
        // After buying everything the player returns to where the overview was opened from; for
        // mission selection the background fade is reset too, as on Back.
        switch (MenuPurchase.CurrentPreceeder) {
            case MenuPurchase.Preceeder.MainMenu:
                myGUI.HideMenu("MenuPurchase");
                myGUI.ShowMenu("MenuMain");
                break;
            case MenuPurchase.Preceeder.MenuMissionSelectionOnFirstSeen:
                myGUI.HideMenu("MenuPurchase");
                myGUI.ShowMenu("MenuMissions");
                myGUI.FadeBackground(0f, 0.8f);
                break;
            case MenuPurchase.Preceeder.MenuMissionSelectionOnTryPlay:
                myGUI.HideMenu("MenuPurchase");
                myGUI.ShowMenu("MenuMissions");
                myGUI.FadeBackground(0f, 0.8f);
                break;
        }
    }
    private void OnPurchaseRejected() {
        PurchaseManager.PurchasePlanetSucceeded -= OnPurchaseSucceeded;
        PurchaseManager.PurchasePlanetRejected -= OnPurchaseRejected;
    }
}
