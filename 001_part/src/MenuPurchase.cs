/*
 * Builds the planet purchase overview from pooled controls when the menu is shown and returns them
 * to the pool when it is hidden. A static reference to the shown instance lets Repaint rebuild the
 * controls from outside. The static CurrentPreceeder decides which menu Escape goes back to.
 * Controls must be hibernated before they are created again, because CreateControls overwrites the
 * references without returning the old ones to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public sealed class MenuPurchase : MenuBase {
    /// <summary>
    /// Set while the menu is shown and cleared on hide, so Repaint does nothing while the menu is
    /// closed.
    /// </summary>
    private static MenuPurchase _instance;

    public enum Preceeder {
        MainMenu,
        MenuMissionSelectionOnFirstSeen,
        MenuMissionSelectionOnTryPlay,
    }

    public GameObject		HeaderTextPrefab;
    public GameObject       BackButtonPrefab;
    public GameObject       UnlockAllButtonPrefab;
    public List<PlanetStatusObject> PlanetStatuses;

    public Vector3			HeaderPosition = Vector3.zero;
    public Vector2			HeaderBackgroundSize = Vector2.zero;
    public Vector3          BackButtonPosition = Vector3.zero;
    public Vector2          UnlockAllButtonPosition = Vector2.zero;
    public float Scale = 1.0f;

    private Container _headerText;
    private Container _backButton;
    private Container _unlockAllButton;
    private List<Container> _planetStatuses;

    /// <summary>
    /// Static so it outlives the menu; the purchase buttons and popup also read it for their return
    /// path and analytics tag.
    /// </summary>
    public static Preceeder CurrentPreceeder = Preceeder.MainMenu;

    public static void Repaint() {
        // редрав контрола статуса планет (после того как покупали планету и хотели её посмотреть)
        if (_instance != null) {
            _instance.HibernateControls();
            _instance.CreateControls();
        } 
    }

    protected override void OnMenuShow() {
        WakeUp_DontCallMeManually();
        
        myGUI.FadeBackground(0.8f, 0.8f);

        _instance = this;

        CreateControls();
    }

    private void CreateControls() {
        _planetStatuses = new List<Container>();
        foreach(var statusObject in PlanetStatuses) {
            var newstatus = ObjectPool.Get(statusObject.PlanetStatusPrefab);
            newstatus.WakeUp(myTransform, statusObject.Position);
            _planetStatuses.Add(newstatus);
        }

        _backButton = ObjectPool.Get(BackButtonPrefab);
        _backButton.WakeUp(myTransform, BackButtonPosition);

        _unlockAllButton = ObjectPool.Get(UnlockAllButtonPrefab);
        _unlockAllButton.WakeUp(myTransform, UnlockAllButtonPosition);

       _headerText = ObjectPool.Get(HeaderTextPrefab);
       _headerText.WakeUp(myTransform, HeaderPosition);
       
        // Runs only when Scale differs from 1: children get Const.ScaleChildren with factor 1,
        // then the root takes Scale, e.g. 0.8 gives localScale (0.8, 0.8, 0.8).
        if(Scale != 1) {
            Const.ScaleChildren(1, myTransform, myTransform);
            myTransform.localScale = Vector3.one * Scale;
        }
    }

    protected override void OnMenuHide() {
        HibernateControls();
        _instance = null;
        base.OnMenuHide();
    }

    /// <summary>
    /// Each control is null-checked and nulled after pooling, so calling this twice, or before any
    /// CreateControls, is harmless.
    /// </summary>
    private void HibernateControls() {
        if(_planetStatuses != null) {
            foreach(var status in _planetStatuses) {
                if (status != null) {
                    status.ReturnToPool();
                }
            }
            _planetStatuses.Clear();
            _planetStatuses = null;
        }

        if(_headerText != null) {
            _headerText.ReturnToPool();
            _headerText = null;
        }
        if (_backButton != null) {
            _backButton.ReturnToPool();
            _backButton = null;
        }
        if (_unlockAllButton != null) {
            _unlockAllButton.ReturnToPool();
            _unlockAllButton = null;
        }
    }

    private static void ReturnToPreceeder() {
        myGUI.HideMenu("MenuPurchase");
        // Hides this menu first; for either mission-selection source the background fade is reset
        // before the missions menu is shown.
        switch (CurrentPreceeder) {
            case Preceeder.MainMenu:
                myGUI.ShowMenu("MenuMain");
                break;
            case Preceeder.MenuMissionSelectionOnFirstSeen:
            case Preceeder.MenuMissionSelectionOnTryPlay:
                myGUI.FadeBackground(0f, 0.8f);
                myGUI.ShowMenu("MenuMissions");
                break;
        }
    }
    private void Update() {
        if(Input.GetKeyDown(KeyCode.Escape)) {
            ReturnToPreceeder();
        }
    }
    public override void Command(Hashtable args) {
    }
}
