/*
 * A popup that offers one planet product, with purchase, free-offer and back buttons built from
 * pooled prefabs under Container. PostWakeUp creates the buttons and wires their triggers.
 * ShowPlanetImage picks the image and adds or removes the free button by product, and
 * PostHibernate unwires everything and pools it. Purchases and offers go through the purchase
 * manager's static events: the popup subscribes on each attempt and unsubscribes on its outcomes
 * and on hibernate. _unlockInProcess blocks a second free offer, and each step logs an event
 * tagged with the overview's preceding menu.
 */
using System;
using System.Collections;
using UnityEngine;

public class MenuPurchasePopup : MenuBase {
    /// <summary>
    /// Parent transform for every child element the popup creates.
    /// </summary>
    public Transform Container;
    public TriggerButton PurchaseButtonPrefab;
    public TriggerButton FreeButtonPrefab;
    public TriggerButton BackButtonPrefab;

    /// <summary>
    /// Planet01 is shown for AllPlanets, 02 for RedPlanet, 03 for BrownPlanet and 04 for
    /// BlackPlanet.
    /// </summary>
    public ImageBase Planet01ImagePrefab;
    public ImageBase Planet02ImagePrefab;
    public ImageBase Planet03ImagePrefab;
    public ImageBase Planet04ImagePrefab;

    private Container _purchaseButton;
    private Container _freeButton;
    private Container _backButton;
    private Container _planetImage;
    /// <summary>
    /// True from the start of a purchase or free offer; only the free button handler reads it, to
    /// refuse a second start.
    /// </summary>
    private bool _unlockInProcess;

    private StoreProducts _planetType;
    /// <summary>
    /// Setting a different value while the popup is active pools the old image and builds the new
    /// one, which also adds or drops the free button. Setting the same value does nothing, and
    /// while the popup is inactive the value is only stored for PostWakeUp.
    /// </summary>
    public StoreProducts PlanetType {
        get { return _planetType; }
        set {
            if (value != _planetType) {
                _planetType = value;
                if (IsActive) {
                    DestroyChildElement(_planetImage);
                    ShowPlanetImage();
                }
            }
        }
    }
    public float Scale = 1f;

    private void ShowPlanetImage() {
        // Both the image chain and the free-button branch below key on _planetType; any other
        // product value gets no image and keeps or gains a free button.
        if (_planetType == StoreProducts.AllPlanets) {
            _planetImage = CreateChildElement(Planet01ImagePrefab.gameObject);
            GlobalStats.Log(FlurryEvents.AllPlanetsShown, new[] { "placeToShow", MenuPurchase.CurrentPreceeder.ToString() });
        } else if (_planetType == StoreProducts.RedPlanet) {
            _planetImage = CreateChildElement(Planet02ImagePrefab.gameObject);
            GlobalStats.Log(FlurryEvents.RedPlanetShown, new[] { "placeToShow", MenuPurchase.CurrentPreceeder.ToString() });
        } else if (_planetType == StoreProducts.BrownPlanet) {
            _planetImage = CreateChildElement(Planet03ImagePrefab.gameObject);
            GlobalStats.Log(FlurryEvents.BrownPlanetShown, new[] { "placeToShow", MenuPurchase.CurrentPreceeder.ToString() });
        } else if (_planetType == StoreProducts.BlackPlanet) {
            _planetImage = CreateChildElement(Planet04ImagePrefab.gameObject);
            GlobalStats.Log(FlurryEvents.BlackPlanetShown, new[] { "placeToShow", MenuPurchase.CurrentPreceeder.ToString() });
        }

        // AllPlanets has no free offer, so its free button is unhooked and pooled. For other
        // products the button is created only if missing, so switching between single planets
        // keeps the existing button and its single subscription.
        if (_planetType == StoreProducts.AllPlanets) {
            if (_freeButton != null) {
                _freeButton.myGameObject.GetComponent<TriggerButton>().Trigger -= OnFreeButtonTrigger;
                DestroyChildElement(_freeButton);
                _freeButton = null;
            }
        } else {
            if (_freeButton == null) {
                _freeButton = CreateChildElement(FreeButtonPrefab.gameObject);
                // A fresh free button also clears _unlockInProcess, so a free offer can start for
                // the new product.
                _freeButton.Button.State = ButtonState.Up;
                _freeButton.myGameObject.GetComponent<TriggerButton>().Trigger += OnFreeButtonTrigger;
                _unlockInProcess = false;
            }
        }

        // Scaling runs on every image change, unlike MenuPurchase, which skips a Scale of 1.
        Const.ScaleChildren(1f, myTransform, myTransform);
        myTransform.localScale = Vector3.one * Scale;
    }

    protected override void PostWakeUp() {
        base.PostWakeUp();

        // The free button is created here even for AllPlanets; the ShowPlanetImage call at the end
        // removes it in that case.
        _purchaseButton = CreateChildElement(PurchaseButtonPrefab.gameObject);
        _freeButton = CreateChildElement(FreeButtonPrefab.gameObject);
        _freeButton.Button.State = ButtonState.Up;
        _unlockInProcess = false;
        _backButton = CreateChildElement(BackButtonPrefab.gameObject);
        _purchaseButton.myGameObject.GetComponent<TriggerButton>().Trigger += OnPurchaseButtonTrigger;
        _freeButton.myGameObject.GetComponent<TriggerButton>().Trigger += OnFreeButtonTrigger;
        _backButton.myGameObject.GetComponent<TriggerButton>().Trigger += OnBackButtonTrigger;

        ShowPlanetImage();
    }

    /// <summary>
    /// Locks the free button and marks an unlock in process while the store purchase runs, so no
    /// free offer can start alongside it.
    /// </summary>
    private void OnPurchaseButtonTrigger(object sender, EventArgs e) {
        // ShowPlanetImage removes the free button for the all-planets product.
        if (_freeButton != null) {
            _freeButton.Button.State = ButtonState.Locked;
        }
        _unlockInProcess = true;
        // These handlers are added for each attempt and removed on success, on rejection or on
        // hibernate.
        PurchaseManager.PurchasePlanetSucceeded += OnPurchaseCompleted;
        PurchaseManager.PurchasePlanetRejected += OnPurchaseRejected;

        switch (_planetType) {
            case StoreProducts.AllPlanets:
                GlobalStats.Log(FlurryEvents.AllPlanetsTry2Buy, new[] { "placeToShow", MenuPurchase.CurrentPreceeder.ToString() });
                break;
            case StoreProducts.RedPlanet:
                GlobalStats.Log(FlurryEvents.RedPlanetTry2Buy, new[] { "placeToShow", MenuPurchase.CurrentPreceeder.ToString() });
                break;
            case StoreProducts.BrownPlanet:
                GlobalStats.Log(FlurryEvents.BrownPlanetTry2Buy, new[] { "placeToShow", MenuPurchase.CurrentPreceeder.ToString() });
                break;
            case StoreProducts.BlackPlanet:
                GlobalStats.Log(FlurryEvents.BlackPlanetTry2Buy, new[] { "placeToShow", MenuPurchase.CurrentPreceeder.ToString() });
                break;
        }

        PurchaseManager.PurchasePlanet(_planetType);
    }
    /// <summary>
    /// On success the free button is unlocked, the purchase is logged for the product and the popup
    /// hands back to the purchase overview.
    /// </summary>
    private void OnPurchaseCompleted() {
        PurchaseManager.PurchasePlanetSucceeded -= OnPurchaseCompleted;
        PurchaseManager.PurchasePlanetRejected -= OnPurchaseRejected;
        if (_freeButton != null) {
            _freeButton.Button.State = ButtonState.Up;
        }
        _unlockInProcess = false;

        switch (_planetType) {
            case StoreProducts.AllPlanets:
                GlobalStats.Log(FlurryEvents.AllPlanetsPurchased, new[] { "placeToShow", MenuPurchase.CurrentPreceeder.ToString() });
                break;
            case StoreProducts.RedPlanet:
                GlobalStats.Log(FlurryEvents.RedPlanetPurchased, new[] { "placeToShow", MenuPurchase.CurrentPreceeder.ToString() });
                break;
            case StoreProducts.BrownPlanet:
                GlobalStats.Log(FlurryEvents.BrownPlanetPurchased, new[] { "placeToShow", MenuPurchase.CurrentPreceeder.ToString() });
                break;
            case StoreProducts.BlackPlanet:
                GlobalStats.Log(FlurryEvents.BlackPlanetPurchased, new[] { "placeToShow", MenuPurchase.CurrentPreceeder.ToString() });
                break;
        }

        myGUI.HideMenu("MenuPurchasePopup");
        myGUI.ShowMenu("MenuPurchase");
    }
    /// <summary>
    /// Rejection only resets the free button and the in-process flag, leaving the popup open for
    /// another try.
    /// </summary>
    private void OnPurchaseRejected() {
        PurchaseManager.PurchasePlanetSucceeded -= OnPurchaseCompleted;
        PurchaseManager.PurchasePlanetRejected -= OnPurchaseRejected;
        if (_freeButton != null) {
            _freeButton.Button.State = ButtonState.Up;
        }
        _unlockInProcess = false;
    }

    /// <summary>
    /// Ignored for AllPlanets and while another unlock is pending. The offer handlers do not clear
    /// the flag set here; it is reset only when a free button is created or a purchase resolves.
    /// </summary>
    private void OnFreeButtonTrigger(object sender, EventArgs e) {
        if (_planetType == StoreProducts.AllPlanets) {
            return;
        }
        if (_unlockInProcess) {
            return;
        }
        _unlockInProcess = true;

        switch (_planetType) {
            case StoreProducts.AllPlanets:
                GlobalStats.Log(FlurryEvents.AllPlanetsTry2Offer, new[] { "placeToShow", MenuPurchase.CurrentPreceeder.ToString() });
                break;
            case StoreProducts.RedPlanet:
                GlobalStats.Log(FlurryEvents.RedPlanetTry2Offer, new[] { "placeToShow", MenuPurchase.CurrentPreceeder.ToString() });
                // Each single-planet case logs the attempt, subscribes to the offer outcome
                // events, then starts the offer for that planet's unlock item.
                PurchaseManager.OfferSucceeded += OnFreeUnlockCompleted;
                PurchaseManager.OfferFailed += OnFreeUnlockRejected;
                PurchaseManager.StartPlanetOffer(OfferwallUnlockItems.RED_PLANET);
                break;
            case StoreProducts.BrownPlanet:
                GlobalStats.Log(FlurryEvents.BrownPlanetTry2Offer, new[] { "placeToShow", MenuPurchase.CurrentPreceeder.ToString() });
                PurchaseManager.OfferSucceeded += OnFreeUnlockCompleted;
                PurchaseManager.OfferFailed += OnFreeUnlockRejected;
                PurchaseManager.StartPlanetOffer(OfferwallUnlockItems.BROWN_PLANET);
                break;
            case StoreProducts.BlackPlanet:
                GlobalStats.Log(FlurryEvents.BlackPlanetTry2Offer, new[] { "placeToShow", MenuPurchase.CurrentPreceeder.ToString() });
                PurchaseManager.OfferSucceeded += OnFreeUnlockCompleted;
                PurchaseManager.OfferFailed += OnFreeUnlockRejected;
                PurchaseManager.StartPlanetOffer(OfferwallUnlockItems.BLACK_PLANET);
                break;
        }
    }
    /// <summary>
    /// Unsubscribes both offer handlers, logs success for the product and returns to the purchase
    /// overview, as a completed purchase does.
    /// </summary>
    private void OnFreeUnlockCompleted() {
        PurchaseManager.OfferSucceeded -= OnFreeUnlockCompleted;
        PurchaseManager.OfferFailed -= OnFreeUnlockRejected;

        switch (_planetType) {
            case StoreProducts.AllPlanets:
                GlobalStats.Log(FlurryEvents.AllPlanetsOfferSucceeded, new[] { "placeToShow", MenuPurchase.CurrentPreceeder.ToString() });
                break;
            case StoreProducts.RedPlanet:
                GlobalStats.Log(FlurryEvents.RedPlanetOfferSucceeded, new[] { "placeToShow", MenuPurchase.CurrentPreceeder.ToString() });
                break;
            case StoreProducts.BrownPlanet:
                GlobalStats.Log(FlurryEvents.BrownPlanetOfferSucceeded, new[] { "placeToShow", MenuPurchase.CurrentPreceeder.ToString() });
                break;
            case StoreProducts.BlackPlanet:
                GlobalStats.Log(FlurryEvents.BlackPlanetOfferSucceeded, new[] { "placeToShow", MenuPurchase.CurrentPreceeder.ToString() });
                break;
        }

        myGUI.HideMenu("MenuPurchasePopup");
        myGUI.ShowMenu("MenuPurchase");
    }
    /// <summary>
    /// A failed offer only drops the subscriptions; the popup stays open.
    /// </summary>
    private void OnFreeUnlockRejected() {
        PurchaseManager.OfferSucceeded -= OnFreeUnlockCompleted;
        PurchaseManager.OfferFailed -= OnFreeUnlockRejected;
    }

    private void OnBackButtonTrigger(object sender, EventArgs e) {
        BackToMenu();
    }

    /// <summary>
    /// Static because it only switches menus; the back button and Escape both use it.
    /// </summary>
    private static void BackToMenu() {
        myGUI.HideMenu("MenuPurchasePopup");
        myGUI.ShowMenu("MenuPurchase");
    }

    /// <summary>
    /// Handlers are detached before the buttons go back to the pool, so a reused button does not
    /// call into this popup; the free button may already be gone. A pending purchase or offer no
    /// longer reaches the closed popup either.
    /// </summary>
    protected override void PostHibernate() {
        PurchaseManager.PurchasePlanetSucceeded -= OnPurchaseCompleted;
        PurchaseManager.PurchasePlanetRejected -= OnPurchaseRejected;
        PurchaseManager.OfferSucceeded -= OnFreeUnlockCompleted;
        PurchaseManager.OfferFailed -= OnFreeUnlockRejected;
        _purchaseButton.myGameObject.GetComponent<TriggerButton>().Trigger -= OnPurchaseButtonTrigger;
        if (_freeButton != null) {
            _freeButton.myGameObject.GetComponent<TriggerButton>().Trigger -= OnFreeButtonTrigger;
        }
        _backButton.myGameObject.GetComponent<TriggerButton>().Trigger -= OnBackButtonTrigger;

        // DestroyChildElement skips null, so a free button that was already removed is skipped
        // here.
        DestroyChildElement(_purchaseButton);
        DestroyChildElement(_freeButton);
        DestroyChildElement(_backButton);
        DestroyChildElement(_planetImage);
        _purchaseButton = null;
        _freeButton = null;
        _backButton = null;
        _planetImage = null;

        base.PostHibernate();
    }
    /// <summary>
    /// Passes the prefab's own stored position, so each element's placement comes from the prefab
    /// asset.
    /// </summary>
    private Container CreateChildElement(GameObject prefab) {
        Container c = ObjectPool.Get(prefab);
        c.WakeUp(Container, prefab.transform.position);
        return c;
    }
    private void DestroyChildElement(Container container) {
        if (container != null) {
            container.ReturnToPool();
        }
    }

    public override void Command(Hashtable args) {
    }
    /// <summary>
    /// Escape does the same as the back button.
    /// </summary>
    private void Update() {
        if(Input.GetKeyDown(KeyCode.Escape)) {
            BackToMenu();
        }
    }
}
