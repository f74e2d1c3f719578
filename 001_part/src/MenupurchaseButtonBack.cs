/*
 * The back button of the purchase overview. It hides that menu and shows the main menu or, for
 * either mission-selection source, the missions menu with the background fade reset, the same
 * destinations MenuPurchase's Escape uses.
 */
using UnityEngine;

public class MenupurchaseButtonBack : ButtonBase {
    protected override void Action() {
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
}
