/*
 * Runs the mission-selection screen for one planet. It builds one pooled MenuMissionDetails card
 * per mission from a single prefab, keeps only the current mission at screen center, and handles
 * swipes, the prev/next buttons, the start button and a first-visit purchase prompt. The current
 * index for each planet lives in the static CurrentPlanetMissions table, which is shared across
 * instances and cleared by ClearShownMissions. SetCurrentPlanetMissionIndex raises
 * EventManager.CurrentMissionIndexChanged, which CheckStartButton is subscribed to while the menu
 * is shown. Both PostWakeUp and Command set PlanetType first, then wake the cards, hide them, and
 * start the delayed fade-in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MenuMissionSelection : MainSceneSlidingMenu
{
    /// <summary>
    /// Set in OnEnable and OnMenuShow, and reset to null in OnDisable and OnMenuHide.
    /// </summary>
    public static MenuMissionSelection Instance;
    
    /// <summary>
    /// A single template. InitMissionDetails renames and reconfigures it in place for each mission
    /// before taking a pooled instance from it.
    /// </summary>
    public GameObject PlanetMission;

    [SerializeField] private GameObject _starsHandPrefab;
    [SerializeField] private GameObject _purchaseStarsHandPrefab;
    private Container _starsHand;
    private Container _purchaseStarsHand;
    
    [SerializeField] private float _missionFadeTime = 1.5f;

    public PlanetType PlanetType {get; private set;}

    private Vector2 _beganTouchPosition = Vector2.zero;
    /// <summary>
    /// Set by Command so that a touch already in progress when the planet changes is not read as a
    /// swipe. The next Began clears it.
    /// </summary>
    private bool _isTouchDirty;
    /// <summary>
    /// Every card container created so far, for all planets. WakeUpMissionDetails filters it by
    /// name prefix so that each planet's cards are built only once.
    /// </summary>
    private readonly List<Container> _containerList = new List<Container>();

    private Blinker _skillsButtonBlinker;

    /// <summary>
    /// Indexed by the integer value of PlanetType to pick the preview atlas for that planet.
    /// </summary>
    private static readonly SpriteMaterials[] _previewTextutes = new[]
    {
        SpriteMaterials.Planet1_Missions,
        SpriteMaterials.Planet2_Missions,
        SpriteMaterials.Planet3_Missions,
        SpriteMaterials.Planet4_Missions
    };

    private static readonly Vector3 _hidenLeftPreviewPostion = new Vector3(-Const.ScreenWidth*2, 384, 0);
    private static readonly Vector3 _hidenRightPreviewPostion = new Vector3(Const.ScreenWidth*2, Const.ScreenHeight/2, 0);
    private static readonly Vector3 _showedPreviewPostion = new Vector3(Const.ScreenWidth/2, Const.ScreenHeight/2, 0);

    /// <summary>
    /// Preview UV origins indexed by mission index: three 320-wide cells per row, so mission 4 uses
    /// (320, 640). Nine entries cover up to nine missions.
    /// </summary>
    private static readonly Vector2[] _previewCoordinates = new[]
    {
        new Vector2(0, 320),
        new Vector2(320, 320),
        new Vector2(640, 320),
        new Vector2(0, 640),
        new Vector2(320, 640),
        new Vector2(640, 640),
        new Vector2(0, 960),
        new Vector2(320, 960),
        new Vector2(640, 960)
    };

    #region static properties
    /// <summary>
    /// Keys are PlanetType and values are boxed int indices. A planet with no entry reads as index
    /// 0.
    /// </summary>
    public static Hashtable CurrentPlanetMissions = new Hashtable();

    public static int CurrentPlanetMissionIndex = 0;
    #endregion
    #region properties
    public MenuMissionDetails CurrentPlanetMission
    {
        get
        {
            // Finds the child card named "<Planet>Mission<index>" (passed through GetRealName) for
            // the current planet and stored index.
            return myTransform.FindChild(GetRealName(GetSourcePlanetMissionName(PlanetType, GetCurrentPlanetMissionIndex(PlanetType)))).gameObject.GetComponent<MenuMissionDetails>();
        }
    }

    #endregion
    #region public methods

    public static void ClearShownMissions()
    {
        CurrentPlanetMissions.Clear();
        CurrentPlanetMissionIndex = 0;
    }

    #endregion

    #region unity methods
    void OnEnable()
    {
        Instance = this;
    }

    void OnDisable()
    {
        Instance = null;
    }
    #endregion

    #region internal methods


    protected override void PostWakeUp()
    {
        // Passes one less than LastPlayedMission, the same code-to-index shift that
        // InitMissionDetails applies when it matches code - 1 to index i.
        var info = GamePlay.GameProgress.GetNextMission(GamePlay.LastVisitedPlanet, GamePlay.LastPlayedMission - 1, GamePlay.LastGameState);
        
        PlanetType = info.Planet;
        // PlanetType is set before everything else because every later step filters cards, buttons
        // and indices by it.
        GamePlay.PlanetType = PlanetType;

        base.PostWakeUp();
        myTransform.position = Vector3.zero;
        WakeUpHands();
        WakeUpButtons();
        GamePlay.IsNewGame = true;
        WakeUpMissionDetails();
        FadeOutPreviews();
        StartCoroutine(FadeInPreviewsCoroutine());
        // InitMissionDetails has already placed cards using the previously stored index. The new
        // index is stored here, which raises the change event, and ShowMission then repositions
        // the cards by it.
        CurrentPlanetMissionIndex = info.Mission;
        SetCurrentPlanetMissionIndex(PlanetType, info.Mission);
        CheckStartButton();
        ShowMission();
    }

    private void FadeOutPreviews()
    {
        MenuMissionDetails[] previews = gameObject.GetComponentsInChildren<MenuMissionDetails>();
        foreach (MenuMissionDetails item in previews)
        {
            // Hides every card instantly. Cards whose name does not contain the planet name
            // (case-insensitive) also have their container disabled, so only this planet's cards
            // can fade back in.
            item.Fade(0,0);
            if (!item.name.ToLower().Contains(PlanetType.ToString().ToLower()))
                item.ParentContainer.Disable();
        }
    }

    private void WakeUpButtons()
    {
        // Both navigation buttons are shown only when the planet has more than one mission. They
        // sit at x 166 and 858 on iPhone, and otherwise 450 to either side of center. In all other
        // cases they are moved to x 100500, below the screen.
        if (Const.PlanetMissionDict[PlanetType].Length > 1)
        {
            buttons[0].WakeUp(new Vector3(Main.IsIphoneVersion ? 166f : Const.ScreenWidth / 2 - 450f, Const.ScreenHeight / 2, 0f));
            buttons[1].WakeUp(new Vector3(Main.IsIphoneVersion ? 858f : Const.ScreenWidth / 2 + 450f, Const.ScreenHeight / 2, 0f));
        }
        else
        {
            buttons[0].WakeUp(new Vector3(100500f, -Const.ScreenHeight/2, 0f));
            buttons[1].WakeUp(new Vector3(100500f, -Const.ScreenHeight/2, 0f));
        }
    }

    private void WakeUpHands()
    {
        if( _starsHandPrefab != null)
        {
            _starsHand = ObjectPool.Get(_starsHandPrefab);
            _starsHand.WakeUp(myTransform, Vector3.zero);            
        }
        if ( _purchaseStarsHandPrefab != null)
        {
            _purchaseStarsHand = ObjectPool.Get(_purchaseStarsHandPrefab);
            _purchaseStarsHand.WakeUp(myTransform, Vector3.zero);                     
        }
    }
  
    private IEnumerator FadeInPreviewsCoroutine()
    {
        // Waits one second, wakes the containers of the cards whose name contains the planet name,
        // fades them in over _missionFadeTime, and re-places the buttons.
        yield return new WaitForSeconds(1);

        MenuMissionDetails[] fadeables = gameObject.GetComponentsInChildren<MenuMissionDetails>();
        foreach (MenuMissionDetails item in fadeables.Where(item => item.name.ToLower().Contains(PlanetType.ToString().ToLower())))
        {
            item.ParentContainer.WakeUp();
            item.Fade(1, _missionFadeTime);
        }
        WakeUpButtons();
    }
   
    public override void Command(Hashtable args)
    {
        // A missing argument falls back to LastVisitedPlanet. The value is unboxed to int and then
        // cast to PlanetType.
        object planetTypeArg = args["PlanetType"];
		_isTouchDirty = true;
		
		if(planetTypeArg == null)
            planetTypeArg = GamePlay.LastVisitedPlanet;
        PlanetType = (PlanetType) (int) planetTypeArg;
        GamePlay.PlanetType = PlanetType;
        // Deactivates MenuPlanets without hiding it.
        myGUI.SetActiveMenu("MenuPlanets", false);
       
        WakeUpMissionDetails();
        FadeOutPreviews();
        StartCoroutine(FadeInPreviewsCoroutine());
        
        CheckStartButton();
    }
    
    private void ShowMission()
    {
        MenuMissionDetails[] previews = gameObject.GetComponentsInChildren<MenuMissionDetails>();
        int currentIndex = GetCurrentPlanetMissionIndex(PlanetType);
        // Cards are matched by their order from GetComponentsInChildren: the one at the current
        // index goes to screen center, and every other card goes to the left hidden position.
        for (int i=0; i<previews.Length; i++)
        {
            if (i == currentIndex)
            {
                previews[i].gameObject.transform.position = _showedPreviewPostion;
            }
            else
            {
                previews[i].gameObject.transform.position = _hidenLeftPreviewPostion;
            }
        }
    }

    public override void ProcessTouch(Vector2 pos, TouchPhase phase)
    {
        base.ProcessTouch(pos, phase);
        if (!myGUI.IsActiveMenu("MenuMissions"))
            return;
        switch (phase)
        {
            case TouchPhase.Began:
                _beganTouchPosition = pos;
                _isTouchDirty = false;
                break;
            case TouchPhase.Ended:
                // Ignored unless the base class flags this as a real touch.
                if (!isRealTouch)
                    return;
                if (_isTouchDirty)
                {
                    _isTouchDirty = false;
                    return;
                }
                float delta = pos.x - _beganTouchPosition.x;
                // Needs at least 50 units of horizontal travel. For example, 600 to 500 gives a
                // delta of -100, which counts as a move toward the next mission, while 600 to 630
                // is ignored.
                if (Mathf.Abs(delta) < 50)
                    return;
                bool isRightMove = delta < 0;
                
                List<ButtonPrevNextMission> buttons = new List<ButtonPrevNextMission>(myTransform.GetComponentsInChildren<ButtonPrevNextMission>());
                // A leftward drag (negative delta) picks the button whose IsNextMode is true, and
                // a rightward drag picks the other one. The chosen button then changes the
                // preview.
                ButtonPrevNextMission selectedButton = buttons.Find(x => x.IsNextMode == isRightMove);
                selectedButton.ChangeMissionPreview(PlanetType, gameObject.GetComponentsInChildren<MenuMissionDetails>());
                break;   
        }
    }

    /// <summary>
    /// Inserts or overwrites the stored index for the planet, then notifies any subscribers.
    /// </summary>
    public static void SetCurrentPlanetMissionIndex(PlanetType planetType, int currentPlanetIndex)
    {
        if (CurrentPlanetMissions.ContainsKey(planetType))
        {
            CurrentPlanetMissions[planetType] = currentPlanetIndex;
        }
        else
        {
            CurrentPlanetMissions.Add(planetType, currentPlanetIndex);
        }
        if (EventManager.CurrentMissionIndexChanged != null)
            EventManager.CurrentMissionIndexChanged();
    }

    public static int GetCurrentPlanetMissionIndex(PlanetType planetType)
    {
        return CurrentPlanetMissions.ContainsKey(planetType) ? (int)CurrentPlanetMissions[planetType] : 0;
    }
    
    protected override void OnMenuShow()
    {
        base.OnMenuShow();
        IsActive = true;
        
        if (_starsHand != null)
        {
            _starsHand.myGameObject.GetComponent<RobotHand>().Show();
        }
        if (_purchaseStarsHand != null)
        {
            _purchaseStarsHand.myGameObject.GetComponent<RobotHand>().Show();
        }
        
        // start blinking skills button if needed
        if (_skillsButtonBlinker == null)
        {
            // Cached on the first show from the second button of BottomSlider.
            _skillsButtonBlinker = BottomSlider.Buttons.ToList()[1].myGameObject.GetComponent<BlinkingButton>().Blinker;
        }
        // Blinking is always stopped first and restarted only while there are unspent skill points
        // and not every skill is maxed.
        _skillsButtonBlinker.StopBlink(0);
        if (GamePlay.SkillManager.SkillPoints > 0 && !GamePlay.SkillManager.AreAllSkillsMaxed())
        {
            _skillsButtonBlinker.Blink(0);
        }

        GamePlay.LastSelectedPlanet = PlanetType;
        // Subscribed on every show. OnMenuHide assigns null to the event, which removes every
        // subscriber, so the handler does not pile up over repeated show and hide cycles.
        EventManager.CurrentMissionIndexChanged += CheckStartButton;
        CurrentPlanetMissionIndex = GetCurrentPlanetMissionIndex(PlanetType);
        ButtonBase btn = GetMenuPlanetsButton("StartMission");
        if (btn != null)
        {
            btn.StringID = Const.StringIdPlay;
            btn.UpdateFormattedText();
        }
        TextBox lbl = GetMenuPlanetsLabels("TTXLabel");
        if (lbl != null)
        {
            lbl.StringID = Const.StringIdSelectMission;
            lbl.UpdateText();
        }

        Instance = this;
        // Shows the purchase menu after 1.5 seconds, only when the planet's first mission is
        // available, the planet is not purchased, and its deal has not been seen.
        if (GamePlay.GameProgress.IsMissionAvailable(PlanetType, 0) 
            && !PurchaseManager.IsPlanetPurchased(PlanetType) && !PurchaseManager.PurchaseDealSaw(PlanetType))
        {
            StartCoroutine(ShowMenuPurchaseCoroutine());
        }
    }

    private IEnumerator ShowMenuPurchaseCoroutine()
    {
        yield return new WaitForSeconds(1.5f);
        Hide();
        MenuPurchase.CurrentPreceeder = MenuPurchase.Preceeder.MenuMissionSelectionOnFirstSeen;
        myGUI.ShowMenu("MenuPurchase");
    }

    protected override void OnMenuHide()
    {
        // Assigning null removes all subscribers of the event, not only CheckStartButton.
        EventManager.CurrentMissionIndexChanged = null;
        GamePlay.LastSelectedPlanet = PlanetType;
        Persist.Save(false);
        IsActive = false;
        // hide starsHand
        if (_starsHand != null)
        {
            _starsHand.myGameObject.GetComponent<RobotHand>().Hide();
        }
        if (_purchaseStarsHand != null)
        {
            _purchaseStarsHand.myGameObject.GetComponent<RobotHand>().Hide();
        }
        // hide buttons
        if (buttons != null)
        {
            foreach (var item in buttons)
            {
                if (item != null)
                {
                    item.Disable();
                }
            }
        }
        
        // fade out missions
        MenuMissionDetails[] fadeables = gameObject.GetComponentsInChildren<MenuMissionDetails>();
        // Fades every card, including cards of other planets, over _missionFadeTime.
        foreach (MenuMissionDetails item in fadeables)
        {
            item.Fade(0, _missionFadeTime);
        }
        
        // reset start button
        ButtonBase btn = GetMenuPlanetsButton("StartMission");
        if (btn != null)
        {
            btn.State = ButtonState.Up;
            btn.StringID = Const.StringIdSelect;
            btn.UpdateFormattedText();
        }
        TextBox lbl = GetMenuPlanetsLabels("TTXLabel");
        if (lbl != null)
        {
            lbl.StringID = Const.StringIdSelectPlanet;
            lbl.UpdateText();
        }

        Instance = null;
        base.OnMenuHide();
    }
    
    private void WakeUpMissionDetails()
    {
        if (Const.PlanetMissionDict[PlanetType].Length <= 1)
        {
            // For a single-mission planet, both buttons are moved to the same far x that
            // WakeUpButtons uses.
            buttons[0].myTransform.position = buttons[1].myTransform.position = new Vector3(100500f, 0f, 0f);
        }
        
        // Card names start with the planet name (see GetSourcePlanetMissionName). Existing cards
        // are only woken, and the cards are built only when none exist for this planet.
        List<Container> containers = _containerList.FindAll(x => x.myTransform.gameObject.name.StartsWith(PlanetType.ToString()));
        if (containers.Count == 0)
            InitMissionDetails();
        else
            containers.ForEach(x=>x.WakeUp());
    }


    private void InitMissionDetails()
    {
        int currentIndex = GetCurrentPlanetMissionIndex(PlanetType);
        // Cards before the current index are parked at the left, the current one is centered, and
        // later ones are parked at the right. With three missions and index 1, card 0 goes left,
        // card 1 center and card 2 right.
        bool isLeftHidden = false;
        for (int i = 0; i < Const.PlanetMissionDict[PlanetType].Count(); i++)
        {
            Vector3 previewPosition = isLeftHidden
                ? _hidenRightPreviewPostion
                : _hidenLeftPreviewPostion;

            if (currentIndex == i)
            {
                previewPosition = _showedPreviewPostion;
                isLeftHidden = true;
            }
            // Mission codes are one-based, so code 3 matches index 2.
            XmlMission xmlMission = GameSettings.settings.system.mission_list.FirstOrDefault(x => x.planet == PlanetType && x.code - 1 == i);
            
            // The shared prefab is renamed and configured in place, and ObjectPool.Get is called
            // on it only after that.
            PlanetMission.name = GetSourcePlanetMissionName(PlanetType, i);
            MenuMissionDetails missionDetails = PlanetMission.transform.GetComponent<MenuMissionDetails>();
            ImageObject previewImage = missionDetails.PreviewImage.transform.GetComponent<ImageObject>();
            previewImage.TextureToUse = _previewTextutes[(int)PlanetType];
            previewImage.UvCoordinates.x = _previewCoordinates[i].x;
            previewImage.UvCoordinates.y = _previewCoordinates[i].y;
            
            missionDetails.SceneName = Const.PlanetMissionDict[PlanetType][i].SceneName;
            missionDetails.IsLockerNeeded = !GamePlay.GameProgress.IsMissionAvailable(PlanetType, i);
            missionDetails.SetMissionDetailsParams(xmlMission);
            
            var container = ObjectPool.Get(PlanetMission);
            _containerList.Add(container);
            container.WakeUp(myTransform, previewPosition);
        }
    }

    /// <summary>
    /// Enables the start button only when the current mission is available, and starts or stops
    /// BottomSlider blinking to match. It does nothing when no such button is found.
    /// </summary>
    public void CheckStartButton()
    {
        int currentMissionIndex = GetCurrentPlanetMissionIndex(PlanetType);
        ButtonBase btn = GetMenuPlanetsButton("ButtonStartMission");
        if( btn != null)
        {
            bool isAvailable = GamePlay.GameProgress.IsMissionAvailable(PlanetType, currentMissionIndex);
            btn.State = isAvailable ? ButtonState.Up : ButtonState.Disabled;
            if (isAvailable)
            {
                BottomSlider.StartBlinking();
            }
            else
            {
                BottomSlider.StopBlinking();
            }
        }
    }

    private string GetSourcePlanetMissionName(PlanetType thePlanetType, int missionIndex)
    {
        return string.Format("{0}Mission{1}", thePlanetType, missionIndex);
    }
    /// <summary>
    /// Returns the first child button whose name contains the given text, ignoring case, or null.
    /// </summary>
    private ButtonBase GetMenuPlanetsButton(string buttonName)
    {
        ButtonBase[] buttons = gameObject.GetComponentsInChildren<ButtonBase>();
        return buttons.FirstOrDefault(x => x.name.ToLower().Contains(buttonName.ToLower()));
    }
    
    /// <summary>
    /// Looks up the MenuPlanets object globally and then its named child. Returns null if either
    /// one is missing or the child has no TextBox.
    /// </summary>
    private TextBox GetMenuPlanetsLabels(string labelName)
    {
        GameObject labelsContainer = GameObject.Find(GetRealName("MenuPlanets"));
        if (labelsContainer == null)
            return null;
              
        Transform labelTransform = labelsContainer.transform.FindChild(GetRealName(labelName));

        return labelTransform != null ? labelTransform.transform.GetComponent<TextBox>() : null;
    }

    private void Update()
    {
        // Escape while this menu is active returns to MenuPlanets.
        if(myGUI.IsActiveMenu("MenuMissions") && Input.GetKeyDown(KeyCode.Escape))
        {
            myGUI.HideMenu("MenuMissions");
            myGUI.ShowMenu("MenuPlanets");
        }
    }

    #endregion
}
