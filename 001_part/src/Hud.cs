using System.Collections;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The mission HUD, on the "HUD" menu prefab. myGUI wakes it without showing it; it takes touches
/// for its buttons (ButtonPrefabs: the time button, pause, build menu, ...) as long as it is awake.
/// It shows lives, money and tech, a level info box while the game is paused, the gate
/// restoration box when the gate falls (the purchase box when no restoration is left) and
/// floating pop-up messages. Once the mission's start stages have run (onSceneLoadFinished) the
/// level counts as loaded and the game starts.
/// </summary>
public class Hud : MenuBase
{
    public static Hud Instance;

    /// <summary>
    /// Lives shown on the HUD.
    /// </summary>
    public int Lives;

    /// <summary>
    /// Text box prefab of the lives, money and tech counters, and where they stand.
    /// </summary>
    public GameObject CounterPrefab;
    public Vector2 LivesPosition;
    public Vector2 MoneyPosition;
    public Vector2 TechPosition;

    /// <summary>
    /// Level info box (a LevelInfoMenu) shown while the game is paused.
    /// </summary>
    public GameObject PauseLevelInfoPrefab;

    /// <summary>
    /// Box offering a gate restoration, box offering to buy restorations, and where they stand.
    /// </summary>
    public GameObject RestorationGateBoxPrefab;
    public GameObject RestorationPurchaseBoxPrefab;
    public Vector2 RestorationBoxPosition;

    /// <summary>
    /// Pop-up messages float up this fast (GUI units a second) for this long.
    /// </summary>
    public Vector2 PopupSpeed = new Vector2(0f, 30f);
    public float PopupLifeTime = 1.7f;

    private const int PopupAnchorCount = 8;

    private Container _livesCounter;
    private Container _moneyCounter;
    private Container _techCounter;
    private Container _pauseLevelInfo;
    private Container _restorationGateBox;
    private Container _restorationPurchaseBox;
    private readonly Transform[] _popupAnchors = new Transform[PopupAnchorCount];
    private int _nextPopupAnchor;
    private int _shownLives;
    private int _shownMoney;
    private int _shownTech;

    /// <summary>
    /// The time-scale button among the HUD's buttons.
    /// </summary>
    public Container ButtonTime { get; private set; }

    public override void Init_DontCallMeManually()
    {
        base.Init_DontCallMeManually();
        foreach (Container button in buttons)
        {
            if (button != null && button.Button is BuildMenuButtonTime)
            {
                ButtonTime = button;
            }
        }
    }

    protected override void PostWakeUp()
    {
        base.PostWakeUp();
        Instance = this;
        IsActive = true;
        Lives = GamePlay.Lives;
        _livesCounter = WakeUpElement(CounterPrefab, LivesPosition);
        _moneyCounter = WakeUpElement(CounterPrefab, MoneyPosition);
        _techCounter = WakeUpElement(CounterPrefab, TechPosition);
        ShowCounters(true);

        EventManager.onSceneLoadFinished += OnLevelLoaded;
        EventManager.GamePause += ShowPauseLevelInfo;
        EventManager.GameUnpause += HidePauseLevelInfo;
        EventManager.OnGateDestroyed += ShowRestorationBox;
        EventManager.OnRestoreGate += HideRestorationBoxes;
    }

    protected override void PostHibernate()
    {
        EventManager.onSceneLoadFinished -= OnLevelLoaded;
        EventManager.GamePause -= ShowPauseLevelInfo;
        EventManager.GameUnpause -= HidePauseLevelInfo;
        EventManager.OnGateDestroyed -= ShowRestorationBox;
        EventManager.OnRestoreGate -= HideRestorationBoxes;

        ReturnElement(ref _livesCounter);
        ReturnElement(ref _moneyCounter);
        ReturnElement(ref _techCounter);
        ReturnElement(ref _pauseLevelInfo);
        HideRestorationBoxes();
        if (Instance == this)
        {
            Instance = null;
        }
        base.PostHibernate();
    }

    private static void OnLevelLoaded()
    {
        LevelInfoMenu.IsLevelLoaded = true;
        GamePlay.State = GameState.Game;
    }

    private void Update()
    {
        ShowCounters(false);
    }

    private void ShowCounters(bool always)
    {
        ShowCounter(_livesCounter, ref _shownLives, Lives, "{0}", always);
        ShowCounter(_moneyCounter, ref _shownMoney, GamePlay.Money, "${0}", always);
        ShowCounter(_techCounter, ref _shownTech, GamePlay.Tech, "{0}", always);
    }

    private static void ShowCounter(Container counter, ref int shown, int value, string format, bool always)
    {
        if (counter == null || (!always && shown == value))
        {
            return;
        }
        shown = value;
        counter.TextBox.SetText(string.Format(CultureInfo.InvariantCulture, format, value));
    }

    #region Pause level info

    private void ShowPauseLevelInfo()
    {
        if (GamePlay.State != GameState.Game || PauseLevelInfoPrefab == null)
        {
            return;
        }
        // A hidden menu's container is disabled, not pooled, so the same box wakes again. Like
        // myGUI's menus it stays outside the HUD, which hands touches only to its own buttons.
        if (_pauseLevelInfo == null)
        {
            _pauseLevelInfo = ObjectPool.Get(PauseLevelInfoPrefab);
        }
        _pauseLevelInfo.WakeUp(Vector3.zero);
        _pauseLevelInfo.Menu.Show();
    }

    public void HidePauseLevelInfo()
    {
        if (_pauseLevelInfo != null && _pauseLevelInfo.alive)
        {
            _pauseLevelInfo.Menu.Hide();
        }
    }

    #endregion

    #region Gate restoration

    private void ShowRestorationBox()
    {
        if (GamePlay.GateRestorationCount > 0)
        {
            if (_restorationGateBox == null)
            {
                _restorationGateBox = WakeUpElement(RestorationGateBoxPrefab, RestorationBoxPosition);
            }
        }
        else if (_restorationPurchaseBox == null)
        {
            _restorationPurchaseBox = WakeUpElement(RestorationPurchaseBoxPrefab, RestorationBoxPosition);
        }
    }

    public void HideRestorationGateBox()
    {
        ReturnElement(ref _restorationGateBox);
    }

    public void HideRestorationPurchaseBox()
    {
        ReturnElement(ref _restorationPurchaseBox);
    }

    private void HideRestorationBoxes()
    {
        HideRestorationGateBox();
        HideRestorationPurchaseBox();
    }

    #endregion

    /// <summary>
    /// A message that floats up from the world position and fades out.
    /// </summary>
    public void ShowPopupStringMessage(string message, Vector3 position, Color color)
    {
        // A few anchors are reused in turn; a message lives shorter than it takes to come round.
        Transform anchor = _popupAnchors[_nextPopupAnchor];
        if (anchor == null)
        {
            anchor = ObjectPool.GetDummy();
            _popupAnchors[_nextPopupAnchor] = anchor;
        }
        _nextPopupAnchor = (_nextPopupAnchor + 1) % PopupAnchorCount;
        anchor.position = position;

        ToolkitTextComponent text = Strings.Create(message, anchor, Vector3.zero, HorizontalAlign.Center, VerticalAlign.Center, FontType.Small, 1f);
        text.MoveSpeed = PopupSpeed;
        text.LifeTime = PopupLifeTime;
        text.FadeTime = 0.3f;
        text.Mesh.color = color;
        text.ScaleJump = true;
    }

    private Container WakeUpElement(GameObject prefab, Vector2 position)
    {
        if (prefab == null)
        {
            return null;
        }
        Container element = ObjectPool.Get(prefab);
        element.WakeUp(myTransform, position);
        if (element.Button != null)
        {
            element.Button.SetParentMenu(this);
        }
        return element;
    }

    private static void ReturnElement(ref Container element)
    {
        if (element != null)
        {
            element.ReturnToPool();
            element = null;
        }
    }
}
