/*
 * Builds and lays out one mission's detail card inside a fadeable container. On init it takes a
 * pooled instance of each assigned child prefab and parents it under this transform: a locked card
 * gets the locker image and locker box, an open card gets the difficulty box and preview button.
 * WakeUp places each existing child at its serialized local offset, and Hibernate disables them.
 * Null checks skip any child that was never created. SetMissionDetailsParams fills the
 * description, stats and locker components reached through the public prefab fields, not through
 * the pooled instances; MenuMissionSelection calls it on its card prefab before taking an instance
 * from the pool.
 */
using System.Linq;
using UnityEngine;

public class MenuMissionDetails : FadeableContainerComponent
{
    /// <summary>
    /// Read in Init to choose which children to create and in WakeUp to choose the locker box
    /// offset, so it has to be set before Init runs. MenuMissionSelection sets it for each mission
    /// from mission availability.
    /// </summary>
    public bool IsLockerNeeded;
    public GameObject Background;
    public GameObject PreviewImage;
    public GameObject LockerImage;
    public GameObject PreviewButton;
    public GameObject DifficultBox;
    public GameObject InfoBox;
    public GameObject MissionDescriptionBox;
    public GameObject LockerBox;
    
    /// <summary>
    /// Layer number that InitializeInfoBox writes onto the InfoBox prefab before an instance is
    /// taken from the pool.
    /// </summary>
    private int _infoBoxLayerIndex = 8;
    /// <summary>
    /// Local offsets relative to this transform, reapplied on every wake-up. The preview image,
    /// locker image and preview button all use this one offset, so they sit on top of each other.
    /// </summary>
    [SerializeField] private Vector2 _previewImagePosition = new Vector3(220, 70);
    [SerializeField] private Vector2 _infoBoxPosition = new Vector2(45, -125);
    [SerializeField] private Vector2 _missionDescriptionPosition = new Vector2(30, -50);
    /// <summary>
    /// Chosen in WakeUp by IsLockerNeeded: (-100, 70) when locked, (-100, -220) otherwise.
    /// </summary>
    [SerializeField] private Vector2 _lockerBoxLockedPosition = new Vector2(-100, 70);
    [SerializeField] private Vector2 _lockerBoxUnlockedPosition = new Vector2(-100, -220);
    [SerializeField] private Vector2 _difficultBoxPosition = new Vector2(-175, -185);
    /// <summary>
    /// Pushed into the background image size once, when the background is created.
    /// </summary>
    [SerializeField] private Vector2 _myBackgroundSize = new Vector2(800, 600);
    /// <summary>
    /// Pooled child instances. Each stays null when its prefab field is unassigned or when Init
    /// takes the other branch, and every method that touches them checks for null first.
    /// </summary>
    private Container _background;
    private Container _infoBox;
    private Container _previewImage;
    private Container _lockerImage;
    private Container _missionDescriptionBox;
    private Container _lockerBox;
    private Container _previewButton;
    private Container _difficultBox;

    public string SceneName;

    #region init
    
    public override void Init_DontCallMeManually()
    {
        InitializeBackground();
        InitializePreviewImage();
        InitializeMissionDescriptionBox();
        InitializeInfoBox();
        // Only one pair is ever built, so a locked card has no preview button or difficulty box,
        // and an open card has no locker image or locker box.
        if(IsLockerNeeded)
        {
            InitializeLockerImage();
            InitializeLockerBox();
        }
        else
        {
            InitializeDifficultBox();
            InitializePreviewButton();
        }
    }

    #endregion


    #region show and hide
    
    /// <summary>
    /// All eight children are passed in, and the helper skips the ones that are null. The base
    /// wake-up runs only after the children have been placed.
    /// </summary>
    public override void WakeUp_DontCallMeManually()
    {
        WakeUpMenuElement(_background, Vector3.zero);
        WakeUpMenuElement(_infoBox, _infoBoxPosition);
        WakeUpMenuElement(_previewImage, _previewImagePosition);
        WakeUpMenuElement(_lockerImage,  _previewImagePosition );
        WakeUpMenuElement(_missionDescriptionBox, _missionDescriptionPosition );
        WakeUpMenuElement(_previewButton, _previewImagePosition);
        WakeUpMenuElement(_lockerBox, IsLockerNeeded ? _lockerBoxLockedPosition : _lockerBoxUnlockedPosition );
        WakeUpMenuElement(_difficultBox, _difficultBoxPosition);
        base.WakeUp_DontCallMeManually();
    }
    
    public override void Hibernate_DontCallMeManually()
    {
        HibernateContainer(_background);
        HibernateContainer(_previewImage);
        HibernateContainer(_lockerImage);
        HibernateContainer(_infoBox);
        HibernateContainer(_lockerBox);
        HibernateContainer(_missionDescriptionBox);
        HibernateContainer(_previewButton);
        HibernateContainer(_difficultBox);
        
        base.Hibernate_DontCallMeManually();
    }
    
    /// <summary>
    /// The offset is assigned after WakeUp has parented the container to this transform, so it is
    /// applied as a local position relative to the card.
    /// </summary>
    private void WakeUpMenuElement(Container container, Vector3 position)
    {
        if (container == null)
            return;
        container.WakeUp(myTransform);
        container.myTransform.localPosition = position;
    }

    private void HibernateContainer(Container container)
    {
        if (container != null)
            container.Disable();
    }

    #endregion




    #region Container Initialization
    
    private void InitializeDifficultBox()
    {
        if (DifficultBox != null)
        {
            _difficultBox = ObjectPool.Get(DifficultBox);
            _difficultBox.myTransform.parent = myTransform;
        }
    }

    private void InitializePreviewButton()
    {
        if (PreviewButton != null)
        {
            _previewButton = ObjectPool.Get(PreviewButton);
            _previewButton.myTransform.parent = myTransform;
        }
    }

    private void InitializeInfoBox()
    {
        if (InfoBox != null)
        {
            // The layer is set on the prefab itself, so the pooled instance is taken from an
            // object that is already on that layer.
            InfoBox.layer = _infoBoxLayerIndex;
            _infoBox = ObjectPool.Get(InfoBox);
            _infoBox.myTransform.parent = myTransform;
        }
    }

    private void InitializeMissionDescriptionBox()
    {
        if (MissionDescriptionBox != null)
        {
            _missionDescriptionBox = ObjectPool.Get(MissionDescriptionBox);
            _missionDescriptionBox.myTransform.parent = myTransform;
        }
    }

    private void InitializePreviewImage()
    {
        if (PreviewImage != null)
        {
            _previewImage = ObjectPool.Get(PreviewImage);
            _previewImage.myTransform.parent = myTransform;
        }
    }

    private void InitializeBackground()
    {
        if (Background != null)
        {
            _background = ObjectPool.Get(Background);
            _background.myTransform.parent = myTransform;
            // Resizes the background's image only when the pooled background actually carries an
            // Image.
            if (_background != null && _background.Image != null)
                _background.Image.SetImageSize(_myBackgroundSize);
        }
    }

    private void InitializeLockerImage()
    {
        if (LockerImage != null)
        {
            _lockerImage = ObjectPool.Get(LockerImage);
            _lockerImage.myTransform.parent = myTransform;
        }
    }

    private void InitializeLockerBox()
    {
        if (LockerBox != null)
        {
            _lockerBox = ObjectPool.Get(LockerBox);
            _lockerBox.myTransform.parent = myTransform;
        }
    }

    #endregion
    
    /// <summary>
    /// Reads MenuMissionDescription, MenuMissionTTX and MenuMissionLockerBox from the
    /// MissionDescriptionBox, InfoBox and LockerBox prefab fields. Each of those fields must be
    /// assigned and must carry its component, or the call throws a NullReferenceException.
    /// </summary>
    public void SetMissionDetailsParams(XmlMission xmlMission)
    {
        MenuMissionDescription missionDescription = MissionDescriptionBox.GetComponent<MenuMissionDescription>();
        MenuMissionTTX missionTtx = InfoBox.GetComponent<MenuMissionTTX>();

        if ( Debug.isDebugBuild )
		Debug.Log ( string.Format("{0}, {1}, {2}, {3}", xmlMission.desc_string_id, xmlMission.iphone_desc_string_id, xmlMission.code, xmlMission.task)) ;
        // The lock state is copied before SetMissionDescription so that call runs with the current
        // value.
        missionDescription.IsLockerNeeded = IsLockerNeeded;
        missionDescription.SetMissionDescription( xmlMission.desc_string_id, xmlMission.iphone_desc_string_id, xmlMission.title_string_id, xmlMission.code, 
          GameSettings.settings.system.mission_list.Count(x => x.planet == xmlMission.planet), xmlMission.task);

        int stars = GamePlay.GameProgress.GetStarsForMission(xmlMission.planet, xmlMission.code);
        var scores = GamePlay.GameProgress.GetScores(xmlMission.planet, xmlMission.code);
        DifficultyType diff = GamePlay.GameProgress.GetMaxDifficulty(xmlMission.planet, xmlMission.code);
        // Falls back to the unknown-difficulty string. It is replaced only when diff is below
        // INCOGNITA, by the title of the first difficulty_list entry with that value; First throws
        // if no entry matches.
        int difficultyTextId = Const.StringIdUnknownDifficulty;
        if (diff < DifficultyType.INCOGNITA)
            difficultyTextId = GameSettings.settings.difficulty_list.First(x=>x.value == diff).title_string_id;
        
        missionTtx.SetMisionInfo(stars,
            Mathf.Ceil(scores),
            difficultyTextId);
        
        
        MenuMissionLockerBox lockerBox = LockerBox.GetComponent<MenuMissionLockerBox>();
        // The lock flag is set on the locker component before SetLockerBoxInfo receives the stars
        // required.
        lockerBox.IsLocked = IsLockerNeeded;
        lockerBox.SetLockerBoxInfo(xmlMission.stars_req);
    }
    
}
