/*
 * Sells and unlocks in-game content (three planets, a gate restoration, donations) through a
 * purchase wrapper chosen for the platform in Awake, plus an offerwall on Android. Ownership is
 * cached in PlayerPrefs under keys named after StoreProducts or PlanetType values and also asked
 * of the wrapper, so a purchase stays known without the wrapper. Each purchase or offer flow
 * subscribes a success and a failure handler, then starts the request, and whichever handler fires
 * removes both, so one request yields one outcome. The interface is blocked at the start of a flow
 * and unblocked either at once or when the user clicks the resulting alert. Outcomes reach other
 * code through the static events.
 */
using System;
using System.Collections;
using UnityEngine;

public class PurchaseManager : MonoBehaviour
{
    #region Public properties

    /// <summary>
    /// Set in Awake to the most recent instance; all other state is static and shared, so it
    /// outlives the component.
    /// </summary>
    public static PurchaseManager Instance { get; private set; }

    #endregion

    #region Public events

    /// <summary>
    /// Raised by RaisePurchasePlanetRejected on a failed planet purchase and when payments are
    /// unavailable.
    /// </summary>
    public static event Action PurchasePlanetRejected;
    public static event Action PurchasePlanetSucceeded;
    /// <summary>
    /// Raised when a planet offer cannot start (no offerwall or no connection) or when the
    /// offerwall reports failure.
    /// </summary>
    public static event Action OfferFailed;
    /// <summary>
    /// Raised only by the planet offer flow; the gate restoration offer flow raises neither offer
    /// event.
    /// </summary>
    public static event Action OfferSucceeded;

    #endregion

    #region Private properties

    /// <summary>
    /// Null until Awake runs; most public members return early, false or zero while it is null.
    /// </summary>
    private static PurchaseWrapper _purchaseWrapper;

    /// <summary>
    /// Holds the product of the last started planet purchase; the initial value is AllPlanets.
    /// </summary>
    private static StoreProducts _currentPurchaseKey = StoreProducts.AllPlanets;

    /// <summary>
    /// Non-null only on Android, so offer paths check it or are reached only after such a check.
    /// </summary>
    private static IOfferwall Offerwall
    {
        get { return Application.platform == RuntimePlatform.Android ? SponsorPaySDKDemo.Instance : null; }
    }

    #endregion

    #region Main

    private void Awake()
    {
        Instance = this;
        // Keeps this object, and so the Update that ticks the wrapper, alive across scene loads.
        DontDestroyOnLoad(this);

        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                // Any payment option other than GooglePlay or SMS falls back to
                // EditorPurchaseWrapper.
                switch (Const.AndroidPaymentOptions)
                {
                    case AndroidPaymentOptions.GooglePlay:
                        _purchaseWrapper = new SDKMonetizationGooglePlayWrapper(this);
                        break;

                    case AndroidPaymentOptions.SMS:
                        _purchaseWrapper = new SDKMonetizationSMSWrapper(this);
                        break;

                    default:
                        _purchaseWrapper = new EditorPurchaseWrapper(this);
                        break;
                }
                break;

            case RuntimePlatform.IPhonePlayer:
                // iOS picks one of four wrappers from two flags: device family (iPhone or iPad)
                // and paid or free build.
                if (Main.IsIphoneVersion)
                {
                    if (Main.IsPaidVersion)
                    {
                        _purchaseWrapper = new IPhonePaidStoreKitPurchaseWrapper(this);
                    }
                    else
                    {
                        _purchaseWrapper = new IPhoneStoreKitPurchaseWrapper(this);
                    }
                }
                else
                {
                    if (Main.IsPaidVersion)
                    {
                        _purchaseWrapper = new IPadPaidStoreKitPurchaseWrapper(this);
                    }
                    else
                    {
                        _purchaseWrapper = new IPadStoreKitPurchaseWrapper(this);
                    }
                }
                break;

            // Every other platform, including the editor and desktop, uses DemoPurchaseWrapper.
            default:
                _purchaseWrapper = new DemoPurchaseWrapper(this);
                break;
        }
        // Runs right after the wrapper is created, so later CheckProductPurchased calls can see
        // earlier purchases.
        _purchaseWrapper.RestorePurchases();

        StartCoroutine(CheckOffers());
    }

    #endregion

    #region Offers

    /// <summary>
    /// Waits two seconds of scaled game time; if there is no offerwall or no connection at that
    /// moment, no offer check is made this session.
    /// </summary>
    private IEnumerator CheckOffers()
    {
        yield return new WaitForSeconds(2);
        if (Offerwall != null && Main.ThereIsConnection)
        {
            Offerwall.GotOfferList += OnGotOfferList;
            Offerwall.OfferRequestItemStatus();
        }
    }

    private void OnGotOfferList(object sender, OfferListEventArgs e)
    {
        // Unsubscribes first, so only the first offer list received is handled.
        Offerwall.GotOfferList -= OnGotOfferList;

        // Names are compared after lowercasing and trimming, so " gate_restoration_pack " matches;
        // unknown names are skipped.
        foreach (var offer in e.UnlockedProducts)
        {
            if (offer.ToLower().Trim() == "GATE_RESTORATION_PACK".ToLower().Trim())
            {
                // Only the presence of this key matters, not its value; it makes the gate grant
                // happen once and is also set by OfferRestoreSucceeded and read by
                // PurchaseGateRestoration.
                if (!PlayerPrefs.HasKey("SP_gate_ulocked"))
                {
                    GamePlay.GateRestorationBought();

                    PlayerPrefs.SetString("SP_gate_ulocked", "hooray");
                }
            }
            else if (offer.ToLower().Trim() == "BLACK_PLANET".ToLower().Trim())
            {
                // Writes the same flag a store purchase writes, so the ownership checks below
                // treat the planet as bought.
                PlayerPrefs.SetInt(StoreProducts.BlackPlanet.ToString(), 1);
            }
            else if (offer.ToLower().Trim() == "BROWN_PLANET".ToLower().Trim())
            {
                PlayerPrefs.SetInt(StoreProducts.BrownPlanet.ToString(), 1);
            }
            else if (offer.ToLower().Trim() == "RED_PLANET".ToLower().Trim())
            {
                PlayerPrefs.SetInt(StoreProducts.RedPlanet.ToString(), 1);
            }
        }
    }

    /// <summary>
    /// Starts an offer for one item, then shows an alert; the offer status is requested only once
    /// that alert is dismissed.
    /// </summary>
    public static void StartPlanetOffer(OfferwallUnlockItems item)
    {
        if (Offerwall == null)
        {
            RaiseOfferFailed();
            return;
        }


        if (!Main.ThereIsConnection)
        {
            RaiseOfferFailed();

            EtceteraBinding.showAlertWithTitleMessageAndButton(Strings.Get(11000), Strings.Get(11001), "Ok");

            return;
        }

        Offerwall.OfferItem(item);
        // Subscribed after OfferItem, so the status check waits for the user to return and click
        // any button.
        EtceteraManager.alertButtonClicked += EtceteraOfferPlanetButtonClicked;
        EtceteraBinding.showAlertWithTitleMessageAndButton(Strings.Get(5000), Strings.Get(5001), "Ok");
    }

    /// <summary>
    /// Any button of the alert triggers exactly one status request.
    /// </summary>
    private static void EtceteraOfferPlanetButtonClicked(string button)
    {
        EtceteraManager.alertButtonClicked -= EtceteraOfferPlanetButtonClicked;
        Offerwall.OfferFailed += OfferPlanetFailed;
        Offerwall.OfferSucceeded += OfferPlanetSucceeded;
        Offerwall.OfferRequestItemStatus();
    }

    /// <summary>
    /// The failure alert's click goes to EtceteraManager_alertButtonClicked, which unblocks the
    /// interface.
    /// </summary>
    private static void OfferPlanetFailed(object sender, EventArgs e)
    {
        Offerwall.OfferFailed -= OfferPlanetFailed;
        Offerwall.OfferSucceeded -= OfferPlanetSucceeded;

        EtceteraManager.alertButtonClicked += EtceteraManager_alertButtonClicked;
        EtceteraBinding.showAlertWithTitleMessageAndButton(Strings.Get(9007), Strings.Get(9008), "Ok");
        RaiseOfferFailed();
    }

    private static void OfferPlanetSucceeded(object sender, OfferEventArgs e)
    {
        Offerwall.OfferFailed -= OfferPlanetFailed;
        Offerwall.OfferSucceeded -= OfferPlanetSucceeded;

        // Items not listed here set nothing, yet OfferSucceeded is still raised below.
        switch (e.UnlockedItem)
        {
                case OfferwallUnlockItems.GATE_RESTORATION_PACK:
                GamePlay.GateRestorationBought();
                break;

            case OfferwallUnlockItems.RED_PLANET:
                PlayerPrefs.SetInt(StoreProducts.RedPlanet.ToString(), 1);
                break;

            case OfferwallUnlockItems.BROWN_PLANET:
                PlayerPrefs.SetInt(StoreProducts.BrownPlanet.ToString(), 1);
                break;

            case OfferwallUnlockItems.BLACK_PLANET:
                PlayerPrefs.SetInt(StoreProducts.BlackPlanet.ToString(), 1);
                break;
        }

        RaiseOfferSucceeded();
    }

    /// <summary>
    /// The null check is needed because an event with no subscribers is a null delegate in C#.
    /// </summary>
    protected static void RaiseOfferSucceeded()
    {
        if (OfferSucceeded != null)
        {
            OfferSucceeded();
        }
    }

    protected static void RaiseOfferFailed()
    {
        if (OfferFailed != null)
        {
            OfferFailed();
        }
    }

    #endregion

    #region Planets/Buying things

    /// <summary>
    /// Checks cheapest sources first: debug flag, the AllPlanets flag, then all three planet flags,
    /// and only then the wrapper. Example: Red=1, Brown=1, Black=0 fails the PlayerPrefs test and
    /// falls through to the wrapper.
    /// </summary>
    public static bool IsAllPlanetsPurchased()
    {
        if (Const.DebugPurchased)
        {
            return true;
        }

        if (PlayerPrefs.GetInt(StoreProducts.AllPlanets.ToString(), 0) != 0)
        {
            return true;
        }

        if ((PlayerPrefs.GetInt(StoreProducts.RedPlanet.ToString(), 0) != 0) &&
           (PlayerPrefs.GetInt(StoreProducts.BrownPlanet.ToString(), 0) != 0) &&
           (PlayerPrefs.GetInt(StoreProducts.BlackPlanet.ToString(), 0) != 0))
        {
            return true;
        }

        // Main check
        if (_purchaseWrapper == null)
        {
            return false;
        }

        if (_purchaseWrapper.CheckProductPurchased(StoreProducts.AllPlanets))
        {
            return true;
        }

        if ((_purchaseWrapper.CheckProductPurchased(StoreProducts.RedPlanet)) &&
            (_purchaseWrapper.CheckProductPurchased(StoreProducts.BrownPlanet)) &&
            (_purchaseWrapper.CheckProductPurchased(StoreProducts.BlackPlanet)))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Planet1Green is always owned; for other planets a null wrapper gives false before any
    /// PlayerPrefs flag is read.
    /// </summary>
    public static bool IsPlanetPurchased(PlanetType planet)
    {
        if (Const.DebugPurchased)
        {
            return true;
        }

        if (planet == PlanetType.Planet1Green)
        {
            return true;
        }

        if (_purchaseWrapper == null)
        {
            return false;
        }

        if (IsAllPlanetsPurchased())
        {
            return true;
        }

        // Planets without a mapping, such as Planet1Green, map to RedPlanet, though Planet1Green
        // already returned above.
        var product = PlanetToStoreProduct(planet);

        if (_purchaseWrapper.CheckProductPurchased(product))
        {
            // Caches a store-confirmed purchase so later checks can pass from PlayerPrefs alone.
            PlayerPrefs.SetInt(product.ToString(), 1);
            return true;
        }

        // A flag stored under the PlanetType name (for example "Planet2Red") also counts and is
        // copied to the product key.
        if (PlayerPrefs.GetInt(planet.ToString(), 0) != 0)
        {
            PlayerPrefs.SetInt(product.ToString(), 1);
            return true;
        }

        if (PlayerPrefs.GetInt(product.ToString(), 0) != 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same idea as IsPlanetPurchased, starting from a product. A product that is not one of the
    /// three planets keeps planetKey at Planet1Green, so for Donate1 the checks read the "Donate1"
    /// and "Planet1Green" flags; unlike IsPlanetPurchased, nothing is cached here.
    /// </summary>
    public static bool IsPlanetProductPurchased(StoreProducts planetToBuy)
    {
        if (Const.DebugPurchased)
        {
            return true;
        }

        if (_purchaseWrapper == null)
        {
            return false;
        }

        if (IsAllPlanetsPurchased())
        {
            return true;
        }

        if (_purchaseWrapper.CheckProductPurchased(planetToBuy))
        {
            return true;
        }

        var planetKey = PlanetType.Planet1Green;

        switch (planetToBuy)
        {
            case StoreProducts.RedPlanet:
                planetKey = PlanetType.Planet2Red;
                break;
            case StoreProducts.BrownPlanet:
                planetKey = PlanetType.Planet3Brown;
                break;
            case StoreProducts.BlackPlanet:
                planetKey = PlanetType.Planet4Black;
                break;
        }

        if (PlayerPrefs.GetInt(planetToBuy.ToString(), 0) != 0)
        {
            return true;
        }

        if (PlayerPrefs.GetInt(planetKey.ToString(), 0) != 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Any planet not matched, Planet1Green included, gives RedPlanet.
    /// </summary>
    private static StoreProducts PlanetToStoreProduct(PlanetType planet)
    {
        switch (planet)
        {
            case PlanetType.Planet2Red:
                return StoreProducts.RedPlanet;
            case PlanetType.Planet3Brown:
                return StoreProducts.BrownPlanet;
            case PlanetType.Planet4Black:
                return StoreProducts.BlackPlanet;
        }
        return StoreProducts.RedPlanet;
    }

    /// <summary>
    /// Returns false the first time for a planet and records a key such as
    /// "Planet2Red_purchaseDeal"; every later call returns true.
    /// </summary>
    public static bool PurchaseDealSaw(PlanetType planet)
    {
        if (PlayerPrefs.HasKey(planet + "_purchaseDeal"))
        {
            return true;
        }

        PlayerPrefs.SetInt(planet + "_purchaseDeal", 1);
        return false;
    }

    #endregion

    #region Purchases

    #region Planet purchase

    /// <summary>
    /// Ignored with no wrapper or while another purchase runs. The interface is blocked before the
    /// payment check; if payments are unavailable, that check's alert unblocks on click and
    /// Rejected is raised.
    /// </summary>
    public static void PurchasePlanet(StoreProducts planetProduct)
    {
        if (_purchaseWrapper == null)
        {
            return;
        }

        if (_purchaseWrapper.AnyPurchaseInProcess)
        {
            return;
        }

        _currentPurchaseKey = planetProduct;

        var waitText = Strings.Get(3114);

        myGUI.BlockInterface();

        if (!CanMakePayments())
        {
            RaisePurchasePlanetRejected();
            return;
        }
        
        MakePlanetPayment(_currentPurchaseKey);
    }

    /// <summary>
    /// Handlers are subscribed before PurchaseProduct, so a result raised during that call is still
    /// received.
    /// </summary>
    private static void MakePlanetPayment(StoreProducts product)
    {
        _purchaseWrapper.PurchaseSucceeded += OnPurchasePlanetSucceeded;
        _purchaseWrapper.PurchaseFailed += OnPurchasePlanetFailed;
        _purchaseWrapper.PurchaseProduct(product);
    }


    /// <summary>
    /// An alert is shown only when the wrapper wants these notifications and the error text is
    /// non-empty; its click unblocks. Otherwise the interface is unblocked here. Rejected is raised
    /// either way.
    /// </summary>
    private static void OnPurchasePlanetFailed(string error)
    {
        _purchaseWrapper.PurchaseSucceeded -= OnPurchasePlanetSucceeded;
        _purchaseWrapper.PurchaseFailed -= OnPurchasePlanetFailed;

        if (_purchaseWrapper.NeedEtceteraNotifications && !string.IsNullOrEmpty(error))
        {
            EtceteraManager.alertButtonClicked += EtceteraManager_alertButtonClicked;
            EtceteraBinding.showAlertWithTitleMessageAndButton("Error", error, "Ok");
        }
        else
        {
            myGUI.UnblockInterface();
        }

        RaisePurchasePlanetRejected();
    }

    private static void OnPurchasePlanetSucceeded(StoreProducts product)
    {
        _purchaseWrapper.PurchaseSucceeded -= OnPurchasePlanetSucceeded;
        _purchaseWrapper.PurchaseFailed -= OnPurchasePlanetFailed;

        PlayerPrefs.SetInt(product.ToString(), 1);

        // Buying AllPlanets also sets the three single flags, keeping the per-planet checks
        // consistent.
        if (product == StoreProducts.AllPlanets)
        {
            PlayerPrefs.SetInt(StoreProducts.RedPlanet.ToString(), 1);
            PlayerPrefs.SetInt(StoreProducts.BlackPlanet.ToString(), 1);
            PlayerPrefs.SetInt(StoreProducts.BrownPlanet.ToString(), 1);
        }
        myGUI.UnblockInterface();
        RaisePurchasePlanetSucceeded();
    }

    private static void RaisePurchasePlanetRejected()
    {
        if (PurchasePlanetRejected != null)
        {
            PurchasePlanetRejected();
        }
    }

    private static void RaisePurchasePlanetSucceeded()
    {
        if (PurchasePlanetSucceeded != null)
        {
            PurchasePlanetSucceeded();
        }
    }
    #endregion


    #region Donates

    /// <summary>
    /// Only AllPlanets, Donate1 and Donate2 are accepted; any other product is ignored before the
    /// interface is blocked.
    /// </summary>
    public static void Donate(StoreProducts product)
    {
        if (_purchaseWrapper == null)
        {
            return;
        }

        if (_purchaseWrapper.AnyPurchaseInProcess)
        {
            return;
        }

        if (!((product == StoreProducts.AllPlanets) ||
        (product == StoreProducts.Donate1) ||
        (product == StoreProducts.Donate2)))
        {
            return;
        }

        myGUI.BlockInterface();

        if (!CanMakePayments())
        {
            return;
        }

        _purchaseWrapper.PurchaseFailed += DonateFailed;
        _purchaseWrapper.PurchaseSucceeded += DonateSuccessfull;
        _purchaseWrapper.PurchaseProduct(product);
    }

    /// <summary>
    /// Raises no event; with notifications enabled, the alert is shown even for an empty error.
    /// </summary>
    private static void DonateFailed(string error)
    {
        _purchaseWrapper.PurchaseFailed -= DonateFailed;
        _purchaseWrapper.PurchaseSucceeded -= DonateSuccessfull;

        if (_purchaseWrapper.NeedEtceteraNotifications)
        {
            EtceteraManager.alertButtonClicked += EtceteraManager_alertButtonClicked;
            EtceteraBinding.showAlertWithTitleMessageAndButton("Error", error, "Ok");
        }
        else
        {
            myGUI.UnblockInterface();
        }
    }

    /// <summary>
    /// GamePlay.OnDonatePassed runs after the thank-you alert is shown or the interface is
    /// unblocked; the alert click unblocks later.
    /// </summary>
    private static void DonateSuccessfull(StoreProducts product)
    {
        _purchaseWrapper.PurchaseFailed -= DonateFailed;
        _purchaseWrapper.PurchaseSucceeded -= DonateSuccessfull;

        if (_purchaseWrapper.NeedEtceteraNotifications)
        {
            EtceteraManager.alertButtonClicked += EtceteraManager_alertButtonClicked;
            EtceteraBinding.showAlertWithTitleMessageAndButton(
                Strings.Get(3106),
                Strings.Get(3107),
                Strings.Get(27));
        }
        else
        {
            myGUI.UnblockInterface();
        }
        GamePlay.OnDonatePassed(product);
    }

    #endregion


    #region Gate restoration

    /// <summary>
    /// The button handler is subscribed before the dialog is shown. The log records the level as
    /// "planet-mission", for example planet type 2 and mission 5 give "2-5".
    /// </summary>
    public static void PurchaseGateRestoration()
    {
        EtceteraManager.alertButtonClicked += EtceteraRestorationButtonClicked;

        myGUI.BlockInterface();

        GlobalStats.Log(FlurryEvents.GateTap, "level", string.Format("{0}-{1}", (int)GamePlay.PlanetType, GamePlay.MissionIndex));

        // The fourth button offers the offerwall route (9003) only while the gate has not been
        // unlocked by an offer and a connection exists; otherwise it shows 9011.
        if (!PlayerPrefs.HasKey("SP_gate_ulocked") && Main.ThereIsConnection)
        {
            EtceteraBinding.showAlertWithTitleMessageAndButtons(
            Strings.Get(9000),
            Strings.Get(9001),
            Strings.Get(9002),
            Strings.Get(9003));
        }
        else
        {
            EtceteraBinding.showAlertWithTitleMessageAndButtons(
            Strings.Get(9000),
            Strings.Get(9001),
            Strings.Get(9002),
            Strings.Get(9011));
        }
    }

    /// <summary>
    /// Dispatches by comparing the clicked button's text with the same localized strings used to
    /// build the dialog.
    /// </summary>
    private static void EtceteraRestorationButtonClicked(string button)
    {
        EtceteraManager.alertButtonClicked -= EtceteraRestorationButtonClicked;

        if (button == Strings.Get(9011))
        {
            myGUI.UnblockInterface();
        }
        else if (button == Strings.Get(9002))
        {
            GlobalStats.Log(FlurryEvents.GateTry2Buy, "level", string.Format("{0}-{1}", (int)GamePlay.PlanetType, GamePlay.MissionIndex));
            PurchaseGateRestorationViaPurchaseManager();
        }
        else if (button == Strings.Get(9003))
        {
            GlobalStats.Log(FlurryEvents.GateTry2Offer, "level", string.Format("{0}-{1}", (int)GamePlay.PlanetType, GamePlay.MissionIndex));
            // OfferItem opens the gate offer; the info alert's click then requests the status via
            // EtceteraOfferButtonClicked.
            Offerwall.OfferItem(OfferwallUnlockItems.GATE_RESTORATION_PACK);
            EtceteraManager.alertButtonClicked += EtceteraOfferButtonClicked;
            EtceteraBinding.showAlertWithTitleMessageAndButton(
                Strings.Get(9004),
                Strings.Get(9005),
                "Ok");
        }
    }

    private static void EtceteraOfferButtonClicked(string button)
    {
        EtceteraManager.alertButtonClicked -= EtceteraOfferButtonClicked;
        Offerwall.OfferFailed += OfferRestoreFailed;
        Offerwall.OfferSucceeded += OfferRestoreSucceeded;
        Offerwall.OfferRequestItemStatus();
    }

    /// <summary>
    /// Setting the key makes later gate dialogs show 9011 instead of the offer button and stops
    /// OnGotOfferList from granting the gate again.
    /// </summary>
    private static void OfferRestoreSucceeded(object sender, OfferEventArgs e)
    {
        GlobalStats.Log(FlurryEvents.GateOfferSucceeded, "level", string.Format("{0}-{1}", (int)GamePlay.PlanetType,GamePlay.MissionIndex));
        PlayerPrefs.SetString("SP_gate_ulocked", "yep");
        Offerwall.OfferFailed -= OfferRestoreFailed;
        Offerwall.OfferSucceeded -= OfferRestoreSucceeded;

        EtceteraManager.alertButtonClicked += EtceteraManager_alertButtonClicked;
        EtceteraBinding.showAlertWithTitleMessageAndButton(Strings.Get(9009), Strings.Get(9010), "Ok");

        GamePlay.GateRestorationBought();
    }

    private static void OfferRestoreFailed(object sender, EventArgs e)
    {
        // The handlers are removed and the failure alert, whose click unblocks the interface, is
        // shown.
        try
        {
            Offerwall.OfferFailed -= OfferRestoreFailed;
            Offerwall.OfferSucceeded -= OfferRestoreSucceeded;

            EtceteraManager.alertButtonClicked += EtceteraManager_alertButtonClicked;
            EtceteraBinding.showAlertWithTitleMessageAndButton(Strings.Get(9007), Strings.Get(9008), "Ok");
        }
        catch
        {
            EtceteraBinding.showAlertWithTitleMessageAndButton("TROLOLOLOLOLO", "HOHOHOHOHO", "FAIL!");
        }
    }

    /// <summary>
    /// Unblocks at once when there is no wrapper or another purchase runs; when payments are
    /// unavailable, the alert from CanMakePayments unblocks on click.
    /// </summary>
    private static void PurchaseGateRestorationViaPurchaseManager()
    {
        if (_purchaseWrapper == null)
        {
            myGUI.UnblockInterface();
            return;
        }

        if (_purchaseWrapper.AnyPurchaseInProcess)
        {
            myGUI.UnblockInterface();
            return;
        }

        if (!CanMakePayments())
        {
            return;
        }

        _purchaseWrapper.PurchaseFailed += PurchaseGateRestorationFailed;
        _purchaseWrapper.PurchaseSucceeded += PurchaseGateRestorationSuccessfull;

        _purchaseWrapper.PurchaseProduct(StoreProducts.GateRestoration);
    }

    /// <summary>
    /// Unsubscribes both handlers, logs the purchase with the level, grants the gate and unblocks
    /// the interface.
    /// </summary>
    private static void PurchaseGateRestorationSuccessfull(StoreProducts product)
    {
        _purchaseWrapper.PurchaseFailed -= PurchaseGateRestorationFailed;
        _purchaseWrapper.PurchaseSucceeded -= PurchaseGateRestorationSuccessfull;

        GlobalStats.Log(FlurryEvents.GatePurchased, "level", string.Format("{0}-{1}", (int)GamePlay.PlanetType, GamePlay.MissionIndex));

        GamePlay.GateRestorationBought();
        myGUI.UnblockInterface();
    }

    /// <summary>
    /// Same alert-or-unblock rule as DonateFailed; no event is raised.
    /// </summary>
    private static void PurchaseGateRestorationFailed(string error)
    {
        _purchaseWrapper.PurchaseFailed -= PurchaseGateRestorationFailed;
        _purchaseWrapper.PurchaseSucceeded -= PurchaseGateRestorationSuccessfull;

        if (_purchaseWrapper.NeedEtceteraNotifications)
        {
            EtceteraManager.alertButtonClicked += EtceteraManager_alertButtonClicked;
            EtceteraBinding.showAlertWithTitleMessageAndButton("Error", error, "Ok");
        }
        else
        {
            myGUI.UnblockInterface();
        }
    }

    /// <summary>
    /// Shared one-shot handler for informational alerts: it removes itself and unblocks, so each
    /// subscription must pair with exactly one alert.
    /// </summary>
    private static void EtceteraManager_alertButtonClicked(string obj)
    {
        EtceteraManager.alertButtonClicked -= EtceteraManager_alertButtonClicked;
        myGUI.UnblockInterface();
    }

    #endregion

    /// <summary>
    /// Returns 0 while no wrapper exists.
    /// </summary>
    public static float GetCostForProduct(StoreProducts product)
    {
        if (_purchaseWrapper == null)
        {
            return 0;
        }
        return _purchaseWrapper.GetCostForProduct(product);
    }

    /// <summary>
    /// A null wrapper returns false silently; a wrapper that cannot pay shows an alert whose click
    /// unblocks the interface.
    /// </summary>
    private static bool CanMakePayments()
    {
        if (_purchaseWrapper == null)
        {
            return false;
        }

        if (!_purchaseWrapper.CanMakePayments)
        {
            EtceteraManager.alertButtonClicked += EtceteraManager_alertButtonClicked;
            EtceteraBinding.showAlertWithTitleMessageAndButton("Error",
                    "Sorry, but you can't make payments from this device at the moment", "Ok");
            return false;
        }
        return true;
    }

    #endregion

    #region Join

    /// <summary>
    /// With no wrapper this reports true.
    /// </summary>
    public static bool IsAnyProductPurchased()
    {
        if (_purchaseWrapper != null)
        {
            return _purchaseWrapper.IsAnyProductPurchased();
        }
        return true;
    }

    #endregion
    
    #region Update
    
    /// <summary>
    /// The wrapper is a plain object made with new, so it gets its per-frame tick only through this
    /// component.
    /// </summary>
    private void Update()
    {
        if (_purchaseWrapper !=null)
        {
            _purchaseWrapper.Update();
        }
    }
    #endregion

    #region Restore

    /// <summary>
    /// Of the restored products, only the four planet products are cached in PlayerPrefs; any other
    /// product is ignored.
    /// </summary>
    public static void RestoreTransactions()
    {
        var purchased = _purchaseWrapper.RestoreTransactions();

        foreach (var product in purchased)
        {
            if ((product == StoreProducts.RedPlanet)
                || (product == StoreProducts.BrownPlanet)
                || (product == StoreProducts.BlackPlanet)
                || (product == StoreProducts.AllPlanets))
            {
                PlayerPrefs.SetInt(product.ToString(), 1);
            }
        }
    }
    #endregion
}
