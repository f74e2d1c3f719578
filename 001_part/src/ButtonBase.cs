using UnityEngine;

/// <summary>
/// Base of every GUI button. The menu the button belongs to passes it the touches (GUI space: one
/// unit is one pixel of the 1024x768 reference screen, origin bottom left). A touch that begins
/// inside the button calls Pressed; lifting it inside calls Released, which calls Action; lifting
/// it outside, or a cancelled touch, calls Canceled. A Disabled or Locked button takes no touches.
/// The button shows its text (StringID or the name set by SetButtonName), an optional second text
/// (SubString) and an optional icon, all made when it wakes and given back when it hibernates.
/// </summary>
public abstract class ButtonBase : ContainerComponent
{
    /// <summary>
    /// Size of a button that has no ButtonSize and no image to take it from.
    /// </summary>
    private static readonly Vector2 DefaultButtonSize = new Vector2(128f, 64f);

    /// <summary>
    /// Tint of the button's own image while it is Down.
    /// </summary>
    private static readonly Color DownTint = new Color(0.7f, 0.7f, 0.7f, 1f);

    /// <summary>
    /// Tint of the button's own image while it is Locked or Disabled.
    /// </summary>
    private static readonly Color InactiveTint = new Color(1f, 1f, 1f, 0.5f);

    /// <summary>
    /// While true no button acts: a release does not lead to Action.
    /// </summary>
    public static bool AreButtonsDisabled;

    /// <summary>
    /// Id of the button's text in Strings; -1 for none.
    /// </summary>
    public int StringID = -1;

    /// <summary>
    /// Font of the button's text.
    /// </summary>
    public FontType StringFont = FontType.Big;

    /// <summary>
    /// Scale of the button's texts.
    /// </summary>
    public float StringScale = 1f;

    /// <summary>
    /// Offset of the button's text from its centre.
    /// </summary>
    public Vector2 StringOffset = Vector2.zero;

    /// <summary>
    /// Second, smaller text of the button (a price, for example); empty for none.
    /// </summary>
    public string SubString;

    /// <summary>
    /// Offset of SubString from the button's centre.
    /// </summary>
    public Vector2 subStringOffset = Vector2.zero;

    /// <summary>
    /// Size of the area that takes touches, centred on the button. Zero: the size of the button's
    /// image.
    /// </summary>
    public Vector2 ButtonSize = Vector2.zero;

    /// <summary>
    /// Prefab of the icon made on the button when it wakes; null for none.
    /// </summary>
    public GameObject IconImageObject;

    /// <summary>
    /// Position of the icon relative to the button.
    /// </summary>
    public Vector3 IconLocalPoition = Vector3.zero;

    /// <summary>
    /// State behind State; writing it directly changes no look.
    /// </summary>
    public ButtonState m_state = ButtonState.Up;

    /// <summary>
    /// Alignment of the button's texts.
    /// </summary>
    [SerializeField]
    protected HorizontalAlign _defaultAlign = HorizontalAlign.Center;

    /// <summary>
    /// The menu the button belongs to: the nearest MenuBase above it, found when it wakes, or the
    /// one given with SetParentMenu.
    /// </summary>
    protected MenuBase parentMenu;

    /// <summary>
    /// The icon made from IconImageObject while the button is awake.
    /// </summary>
    protected Container buttonIcon;

    private string _buttonName;
    private Color _stringColor = Color.white;
    private Color _subStringColor = Color.white;
    private ToolkitTextComponent _label;
    private ToolkitTextComponent _subLabel;
    private bool _isPressed;

    /// <summary>
    /// State of the button; setting it also tints the button's own image.
    /// </summary>
    public ButtonState State
    {
        get { return m_state; }
        set
        {
            m_state = value;
            ShowState();
        }
    }

    /// <summary>
    /// The menu the button belongs to.
    /// </summary>
    public MenuBase ParentMenu
    {
        get { return parentMenu; }
    }

    /// <summary>
    /// True between a press inside the button and the end of that touch.
    /// </summary>
    public bool IsPressed
    {
        get { return _isPressed; }
    }

    /// <summary>
    /// The text the button shows; null when it shows none.
    /// </summary>
    public string Text
    {
        get { return _label != null ? _label.Text : null; }
    }

    /// <summary>
    /// The second text the button shows; null when it shows none.
    /// </summary>
    public string SubText
    {
        get { return _subLabel != null ? _subLabel.Text : null; }
    }

    /// <summary>
    /// Size of the area that takes touches (GUI units, before the scale of the button's parents):
    /// ButtonSize, else the size of the button's own image, else of its icon, else 128x64.
    /// </summary>
    public Vector2 TouchSize
    {
        get
        {
            if (ButtonSize.x > 0f && ButtonSize.y > 0f)
            {
                return ButtonSize;
            }
            ImageBase image = GetComponent<ImageBase>();
            if (image != null && image.width > 0f && image.height > 0f)
            {
                return new Vector2(image.width, image.height);
            }
            if (buttonIcon != null && buttonIcon.Image != null && buttonIcon.Image.width > 0f && buttonIcon.Image.height > 0f)
            {
                return new Vector2(buttonIcon.Image.width, buttonIcon.Image.height);
            }
            return DefaultButtonSize;
        }
    }

    #region Container calls

    public override void Init_DontCallMeManually()
    {
    }

    /// <summary>
    /// Finds the button's menu, makes the icon, lets the subclass prepare (PostWakeUp), then
    /// makes the texts.
    /// </summary>
    public override void WakeUp_DontCallMeManually()
    {
        _isPressed = false;
        parentMenu = FindParentMenu();

        if (IconImageObject != null)
        {
            buttonIcon = ObjectPool.Get(IconImageObject);
            buttonIcon.WakeUp(myTransform, IconLocalPoition);
        }

        PostWakeUp();

        UpdateFormattedText();
        ShowState();
    }

    public override void Hibernate_DontCallMeManually()
    {
        _isPressed = false;

        if (buttonIcon != null)
        {
            buttonIcon.ReturnToPool();
            buttonIcon = null;
        }
        ReturnLabel(ref _label);
        ReturnLabel(ref _subLabel);
    }

    #endregion

    #region Hooks

    /// <summary>
    /// Called when the button wakes, before its texts are made.
    /// </summary>
    protected virtual void PostWakeUp()
    {
    }

    /// <summary>
    /// A touch began inside the button.
    /// </summary>
    protected virtual void Pressed()
    {
    }

    /// <summary>
    /// The touch that pressed the button ended inside it: the button acts.
    /// </summary>
    protected virtual void Released()
    {
        if (AreButtonsDisabled)
        {
            return;
        }
        Action();
    }

    /// <summary>
    /// The touch that pressed the button ended outside it or was cancelled.
    /// </summary>
    protected virtual void Canceled()
    {
    }

    /// <summary>
    /// What the button does.
    /// </summary>
    protected abstract void Action();

    #endregion

    #region Touches

    /// <summary>
    /// Whether the GUI point lies in the button's touch area, centred on its position.
    /// </summary>
    public bool Contains(Vector2 position)
    {
        Vector2 size = TouchSize;
        Vector3 scale = myTransform.lossyScale;
        Vector3 centre = myTransform.position;
        float halfWidth = size.x * Mathf.Abs(scale.x) / 2f;
        float halfHeight = size.y * Mathf.Abs(scale.y) / 2f;
        return Mathf.Abs(position.x - centre.x) <= halfWidth && Mathf.Abs(position.y - centre.y) <= halfHeight;
    }

    /// <summary>
    /// Takes one touch phase from the menu (GUI space).
    /// </summary>
    public void ProcessTouch(Vector2 position, TouchPhase phase)
    {
        switch (phase)
        {
            case TouchPhase.Began:
                _isPressed = false;
                if (IsInactiveState() || !Contains(position))
                {
                    return;
                }
                _isPressed = true;
                Pressed();
                break;
            case TouchPhase.Ended:
                if (!_isPressed)
                {
                    return;
                }
                _isPressed = false;
                if (!IsInactiveState() && Contains(position))
                {
                    Released();
                }
                else
                {
                    Canceled();
                }
                break;
            case TouchPhase.Canceled:
                if (!_isPressed)
                {
                    return;
                }
                _isPressed = false;
                Canceled();
                break;
        }
    }

    private bool IsInactiveState()
    {
        return m_state == ButtonState.Disabled || m_state == ButtonState.Locked;
    }

    #endregion

    #region Menu

    /// <summary>
    /// Makes the menu the button's menu (for buttons a menu creates outside its own hierarchy, or
    /// to be sure before the button is used).
    /// </summary>
    public void SetParentMenu(MenuBase menu)
    {
        parentMenu = menu;
    }

    private MenuBase FindParentMenu()
    {
        for (Transform t = myTransform.parent; t != null; t = t.parent)
        {
            MenuBase menu = t.GetComponent<MenuBase>();
            if (menu != null)
            {
                return menu;
            }
        }
        return null;
    }

    #endregion

    #region Texts

    /// <summary>
    /// Shows the text as the button's name, in the font, colour and scale given; it replaces the
    /// StringID text.
    /// </summary>
    public void SetButtonName(string buttonName, FontType font, Color color, float scale)
    {
        StringID = -1;
        _buttonName = buttonName;
        StringFont = font;
        _stringColor = color;
        StringScale = scale;
        UpdateMainLabel();
    }

    /// <summary>
    /// Colours SubString and shows its current value.
    /// </summary>
    public void SetSubstringColor(Color color)
    {
        _subStringColor = color;
        UpdateSubLabel();
    }

    /// <summary>
    /// Shows the button's texts again from StringID (or the name set) and SubString.
    /// </summary>
    public void UpdateFormattedText()
    {
        UpdateMainLabel();
        UpdateSubLabel();
    }

    private void UpdateMainLabel()
    {
        if (parentContainer == null || !parentContainer.alive)
        {
            return;
        }
        string text = StringID >= 0 ? Strings.Get(StringID) : _buttonName;
        ShowLabel(ref _label, text, StringOffset, StringFont, _stringColor);
    }

    private void UpdateSubLabel()
    {
        if (parentContainer == null || !parentContainer.alive)
        {
            return;
        }
        ShowLabel(ref _subLabel, SubString, subStringOffset, FontType.Small, _subStringColor);
    }

    private void ShowLabel(ref ToolkitTextComponent label, string text, Vector2 offset, FontType font, Color color)
    {
        if (string.IsNullOrEmpty(text))
        {
            ReturnLabel(ref label);
            return;
        }
        if (label == null)
        {
            label = Strings.Create(text, myTransform, offset, _defaultAlign, VerticalAlign.Center, font, StringScale);
        }
        else
        {
            label.SetTextProperties(text, myTransform, offset, _defaultAlign, VerticalAlign.Center, StringScale, new object[0]);
        }
        label.Mesh.color = color;
        label.Commit();
    }

    private static void ReturnLabel(ref ToolkitTextComponent label)
    {
        if (label != null)
        {
            label.ReturnToPool();
            label = null;
        }
    }

    #endregion

    /// <summary>
    /// Tints the button's own image (an ImageBase on its object) after its state.
    /// </summary>
    private void ShowState()
    {
        ImageBase image = GetComponent<ImageBase>();
        if (image == null || parentContainer == null || !parentContainer.alive)
        {
            return;
        }
        switch (m_state)
        {
            case ButtonState.Down:
                image.SetColor(DownTint);
                break;
            case ButtonState.Locked:
            case ButtonState.Disabled:
                image.SetColor(InactiveTint);
                break;
            default:
                image.SetColor(Color.white);
                break;
        }
    }
}
