using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every menu. myGUI wakes a menu's container at the GUI origin and calls Show; Show makes
/// the menu active, places it at FinalOnscreenPosition (sliding in from InitialPosition when
/// animateAppear is set and the two differ) and calls OnMenuShow. Hide makes it inactive, calls
/// OnMenuHide and plays the hide animation, after which (no sooner than the next frame) the
/// menu's container is disabled. While active, and while no blocking menu shown after it is up,
/// its buttons take touches (ReceivesTouches).
/// The menu makes its buttons (and labels) from ButtonPrefabs and LabelPrefabs when it is
/// created, wakes them at ButtonPositions and LabelPositions (relative to the menu) when it
/// wakes, and disables them when it hibernates.
/// </summary>
public class MenuBase : ContainerComponent
{
    private sealed class BlockingMenu
    {
        public string Name;
        public int Order;
    }

    /// <summary>
    /// Blocking menus, lowest first.
    /// </summary>
    private static readonly List<BlockingMenu> _blockingMenus = new List<BlockingMenu>();

    /// <summary>
    /// Counts shows and blocking-menu registrations, so menus can tell which came later.
    /// </summary>
    private static int _orderCounter;

    /// <summary>
    /// Whether the menu slides between InitialPosition and FinalOnscreenPosition when it is shown
    /// and hidden.
    /// </summary>
    public bool animateAppear = true;

    /// <summary>
    /// Corner the menu's positions are measured from. GUI space has its origin at the bottom left,
    /// which is the origin menus use.
    /// </summary>
    public Axis AxisOrigin = Axis.BottomLeft;

    /// <summary>
    /// Where the menu starts its appear animation and ends its hide animation.
    /// </summary>
    public Vector3 InitialPosition = Vector3.zero;

    /// <summary>
    /// Where the menu is while shown.
    /// </summary>
    public Vector3 FinalOnscreenPosition = Vector3.zero;

    /// <summary>
    /// Seconds (real time) the appear and hide animations take.
    /// </summary>
    public float AnimationTime = 0.5f;

    /// <summary>
    /// A blocking menu registers itself (by name) as a blocking menu while shown: menus shown before
    /// it get no touches.
    /// </summary>
    public bool IsBlockingMenu;

    /// <summary>
    /// Prefabs of the menu's buttons; the made containers are in buttons, in the same order.
    /// </summary>
    public GameObject[] ButtonPrefabs;

    /// <summary>
    /// Positions of the buttons relative to the menu.
    /// </summary>
    public Vector2[] ButtonPositions;

    /// <summary>
    /// Prefabs of the menu's labels (text boxes, images).
    /// </summary>
    public GameObject[] LabelPrefabs;

    /// <summary>
    /// Positions of the labels relative to the menu.
    /// </summary>
    public Vector2[] LabelPositions;

    /// <summary>
    /// The menu's buttons made from ButtonPrefabs.
    /// </summary>
    public Container[] buttons;

    /// <summary>
    /// True while the menu takes touches (myGUI.IsActiveMenu reads it).
    /// </summary>
    public bool IsActive;

    /// <summary>
    /// Set by myGUI when a menu is shown; the menu then calls processFocusLoss once.
    /// </summary>
    public bool FocusLost;

    private Container[] _labels;
    private string _menuName;
    private bool _shown;
    private bool _hiding;
    private int _hideFrame;
    private int _showOrder;
    private bool _moving;
    private Vector3 _moveFrom;
    private Vector3 _moveTo;
    private float _moveStartTime;

    #region Blocking menus

    /// <summary>
    /// Whether any blocking menu is up.
    /// </summary>
    public static bool IsAnyBlockingMenuActive
    {
        get { return _blockingMenus.Count > 0; }
    }

    /// <summary>
    /// Name of the blocking menu set last; empty when there is none.
    /// </summary>
    public static string HighestBlockingMenuName
    {
        get { return _blockingMenus.Count > 0 ? _blockingMenus[_blockingMenus.Count - 1].Name : string.Empty; }
    }

    /// <summary>
    /// Puts the named menu on top of the blocking menus: menus shown before now get no touches
    /// until it is removed.
    /// </summary>
    public static void SetBlockingMenu(string menuName)
    {
        RemoveBlockingMenu(menuName);
        BlockingMenu entry = new BlockingMenu();
        entry.Name = menuName;
        entry.Order = ++_orderCounter;
        _blockingMenus.Add(entry);
    }

    public static void RemoveBlockingMenu(string menuName)
    {
        _blockingMenus.RemoveAll(x => x.Name == menuName);
    }

    public static void ClearBlockingMenus()
    {
        _blockingMenus.Clear();
    }

    /// <summary>
    /// Whether the menu takes touches now: it is active and no blocking menu set after it was
    /// shown is up.
    /// </summary>
    public bool ReceivesTouches
    {
        get { return IsActive && !IsBlocked(); }
    }

    /// <summary>
    /// Whether a blocking menu other than this one, set after this menu was shown, is up.
    /// </summary>
    private bool IsBlocked()
    {
        if (_blockingMenus.Count == 0)
        {
            return false;
        }
        BlockingMenu top = _blockingMenus[_blockingMenus.Count - 1];
        return top.Name != MenuName && _showOrder < top.Order;
    }

    #endregion

    /// <summary>
    /// The menu's name as myGUI knows it: its prefab's name.
    /// </summary>
    public string MenuName
    {
        get
        {
            if (_menuName == null)
            {
                _menuName = GetSourceName(gameObject.name);
            }
            return _menuName;
        }
    }

    /// <summary>
    /// True from Show until the menu has finished hiding.
    /// </summary>
    public bool IsShown
    {
        get { return _shown; }
    }

    #region Container calls

    public override void Init_DontCallMeManually()
    {
        buttons = CreateElements(ButtonPrefabs);
        _labels = CreateElements(LabelPrefabs);
    }

    /// <summary>
    /// Wakes the buttons and labels, then calls PostWakeUp.
    /// </summary>
    public override void WakeUp_DontCallMeManually()
    {
        WakeUpElements(buttons, ButtonPositions);
        WakeUpElements(_labels, LabelPositions);
        PostWakeUp();
    }

    /// <summary>
    /// Disables the buttons and labels, forgets the shown state, then calls PostHibernate.
    /// </summary>
    public override void Hibernate_DontCallMeManually()
    {
        DisableElements(buttons);
        DisableElements(_labels);

        if (_shown)
        {
            RemoveBlockingMenu(MenuName);
        }
        _shown = false;
        _hiding = false;
        _moving = false;
        IsActive = false;
        FocusLost = false;

        PostHibernate();
    }

    private Container[] CreateElements(GameObject[] prefabs)
    {
        if (prefabs == null)
        {
            return new Container[0];
        }
        Container[] elements = new Container[prefabs.Length];
        for (int i = 0; i < prefabs.Length; i++)
        {
            if (prefabs[i] != null)
            {
                elements[i] = ObjectPool.Get(prefabs[i]);
                elements[i].myTransform.parent = myTransform;
            }
        }
        return elements;
    }

    private void WakeUpElements(Container[] elements, Vector2[] positions)
    {
        if (elements == null)
        {
            return;
        }
        for (int i = 0; i < elements.Length; i++)
        {
            if (elements[i] == null)
            {
                continue;
            }
            Vector2 position = positions != null && i < positions.Length ? positions[i] : Vector2.zero;
            elements[i].WakeUp(myTransform, position);
            if (elements[i].Button != null)
            {
                elements[i].Button.SetParentMenu(this);
            }
        }
    }

    private static void DisableElements(Container[] elements)
    {
        if (elements == null)
        {
            return;
        }
        foreach (Container element in elements)
        {
            if (element != null)
            {
                element.Disable();
            }
        }
    }

    #endregion

    #region Hooks

    /// <summary>
    /// Called at the end of the menu's wake-up.
    /// </summary>
    protected virtual void PostWakeUp()
    {
    }

    /// <summary>
    /// Called at the end of the menu's hibernation.
    /// </summary>
    protected virtual void PostHibernate()
    {
    }

    /// <summary>
    /// Called by Show.
    /// </summary>
    protected virtual void OnMenuShow()
    {
    }

    /// <summary>
    /// Called by Hide.
    /// </summary>
    protected virtual void OnMenuHide()
    {
    }

    /// <summary>
    /// Called once after myGUI has shown a menu (this one included).
    /// </summary>
    protected virtual void processFocusLoss()
    {
    }

    /// <summary>
    /// A command myGUI.Command sends to every live menu.
    /// </summary>
    public virtual void Command(Hashtable args)
    {
    }

    /// <summary>
    /// A touch from myGUI (GUI space), for gestures of the menu itself; the finger manager hands
    /// touches to the buttons before this.
    /// </summary>
    public virtual void ProcessTouch(Vector2 pos, TouchPhase phase)
    {
    }

    #endregion

    #region Show and hide

    /// <summary>
    /// Shows the woken menu; nothing happens when it is shown already.
    /// </summary>
    public void Show()
    {
        if (_shown && !_hiding)
        {
            return;
        }
        if (_hiding)
        {
            // Shown again before its hide ended: the hide is finished and the menu woken afresh,
            // so it goes through its wake-up again as after any hide.
            FinishHide();
            if (parentContainer != null)
            {
                parentContainer.WakeUp();
            }
        }
        _shown = true;
        IsActive = true;
        _showOrder = ++_orderCounter;
        if (IsBlockingMenu)
        {
            SetBlockingMenu(MenuName);
        }

        if (animateAppear && InitialPosition != FinalOnscreenPosition)
        {
            myTransform.position = InitialPosition;
            StartMove(FinalOnscreenPosition);
        }
        else
        {
            _moving = false;
            myTransform.position = FinalOnscreenPosition;
        }

        OnMenuShow();
    }

    /// <summary>
    /// Hides the shown menu; nothing happens when it is not shown or already hiding.
    /// </summary>
    public void Hide()
    {
        if (!_shown || _hiding)
        {
            return;
        }
        IsActive = false;
        RemoveBlockingMenu(MenuName);
        OnMenuHide();
        PlayHideAnimation();
    }

    /// <summary>
    /// Takes the menu off: it stops taking touches, slides to InitialPosition when animateAppear
    /// is set, and its container is disabled once that is done (no sooner than the next frame).
    /// </summary>
    public void PlayHideAnimation()
    {
        if (_hiding)
        {
            return;
        }
        _hiding = true;
        _hideFrame = Time.frameCount;
        IsActive = false;
        if (animateAppear && InitialPosition != FinalOnscreenPosition)
        {
            StartMove(InitialPosition);
        }
        else
        {
            _moving = false;
        }
    }

    private void StartMove(Vector3 target)
    {
        _moveFrom = myTransform.position;
        _moveTo = target;
        _moveStartTime = Time.realtimeSinceStartup;
        _moving = true;
    }

    private void FinishHide()
    {
        _hiding = false;
        _shown = false;
        IsActive = false;
        RemoveBlockingMenu(MenuName);
        if (parentContainer != null)
        {
            parentContainer.Disable();
        }
    }

    private void LateUpdate()
    {
        if (FocusLost)
        {
            FocusLost = false;
            processFocusLoss();
        }

        if (_moving)
        {
            float t = AnimationTime > 0f ? Mathf.Clamp01((Time.realtimeSinceStartup - _moveStartTime) / AnimationTime) : 1f;
            float k = Easing.Double.EaseOut(t);
            myTransform.position = _moveFrom + (_moveTo - _moveFrom) * k;
            if (t >= 1f)
            {
                _moving = false;
            }
        }

        if (_hiding && !_moving && Time.frameCount > _hideFrame)
        {
            FinishHide();
        }
    }

    #endregion
}
