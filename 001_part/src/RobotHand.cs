using System.Collections;
using UnityEngine;

/// <summary>
/// A robot arm that brings a menu's content on screen. The hand prefab holds, below it, a
/// RobotHandMovingPart (the arm), a RobotHandContentHolderPart (the frame round the content, which
/// follows the arm's socket) and the content (a FadeableContainerComponent, kept at the frame's
/// socket). Show slides the arm out by SlideOffset, stretches the frame to ContentSize, then fades
/// the frame's background and the content in; Hide does the reverse. All of it runs on real time,
/// so it works while the game is paused. The buttons of the content belong to ParentMenu.
/// </summary>
public class RobotHand : MonoBehaviour
{
    /// <summary>
    /// Scale of the hand's parts: the iPhone scale on the iPhone layout, else 1.
    /// </summary>
    public static float IPhoneMultiplyer
    {
        get { return Main.IsIphoneVersion ? Const.DefaultIPhoneScale : 1f; }
    }

    /// <summary>
    /// Size the frame stretches to round the content.
    /// </summary>
    public Vector2 ContentSize;

    /// <summary>
    /// The menu the hand's content belongs to.
    /// </summary>
    public MenuBase ParentMenu;

    /// <summary>
    /// Whether the hand comes from the left edge.
    /// </summary>
    public bool IsLeft = true;

    /// <summary>
    /// How far the arm slides out from its rest place.
    /// </summary>
    public Vector2 SlideOffset = new Vector2(141f, 0f);

    /// <summary>
    /// Seconds each slide takes.
    /// </summary>
    public float SlideTime = 0.5f;

    /// <summary>
    /// Seconds the background and content take to fade.
    /// </summary>
    public float FadeTime = 0.5f;

    private RobotHandMovingPart _movingPart;
    private RobotHandContentHolderPart _contentHolder;
    private FadeableContainerComponent _content;
    private bool _contentPlaced;
    private bool _fadeContentOut;

    /// <summary>
    /// Ties the parts together before they are initialised: each part takes the hand's side and
    /// the frame follows the arm.
    /// </summary>
    private void Awake()
    {
        _movingPart = GetComponentInChildren<RobotHandMovingPart>();
        _contentHolder = GetComponentInChildren<RobotHandContentHolderPart>();
        _content = GetComponentInChildren<FadeableContainerComponent>();

        if (_movingPart != null)
        {
            _movingPart.IsLetf = IsLeft;
        }
        if (_contentHolder != null)
        {
            _contentHolder.IsLetf = IsLeft;
            _contentHolder.Anchor = _movingPart;
        }
    }

    /// <summary>
    /// A woken hand starts drawn in, its content faded out: at once for what the content makes when
    /// it wakes, and at the end of the frame for the content's own images, which wake after it.
    /// </summary>
    private void OnEnable()
    {
        _contentPlaced = false;
        _fadeContentOut = true;
        if (_content != null)
        {
            _content.Fade(0f, 0f);
        }
    }

    public void Show()
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        StopAllCoroutines();
        StartCoroutine(ShowCoroutine());
    }

    public void Hide()
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        StopAllCoroutines();
        StartCoroutine(HideCoroutine());
    }

    private IEnumerator ShowCoroutine()
    {
        // The frame stretches from where it is: one that a cut-short hide left open is drawn in
        // first, while the arm slides out.
        if (_contentHolder != null)
        {
            _contentHolder.SlideIn(0f);
        }
        if (_movingPart != null)
        {
            _movingPart.SlideOut(SlideTime, SlideOffset);
            yield return StartCoroutine(Const.WaitForRealtimeSeconds(SlideTime));
        }
        if (_contentHolder != null)
        {
            _contentHolder.SlideOut(SlideTime, ContentSize);
            yield return StartCoroutine(Const.WaitForRealtimeSeconds(SlideTime));
            _contentHolder.FadeInBackground(FadeTime);
            _contentPlaced = true;
            PlaceContent();
        }
        if (_content != null)
        {
            if (ParentMenu != null)
            {
                foreach (ButtonBase button in _content.GetComponentsInChildren<ButtonBase>())
                {
                    button.SetParentMenu(ParentMenu);
                }
            }
            _content.Fade(1f, FadeTime);
        }
    }

    private IEnumerator HideCoroutine()
    {
        if (_content != null)
        {
            _content.Fade(0f, FadeTime);
        }
        if (_contentHolder != null && _contentPlaced)
        {
            _contentHolder.FadeOutBackground(FadeTime);
        }
        yield return StartCoroutine(Const.WaitForRealtimeSeconds(FadeTime));
        if (_contentHolder != null)
        {
            _contentHolder.SlideIn(SlideTime);
            yield return StartCoroutine(Const.WaitForRealtimeSeconds(SlideTime));
        }
        if (_movingPart != null)
        {
            _movingPart.SlideIn(SlideTime);
        }
    }

    private void LateUpdate()
    {
        if (_fadeContentOut)
        {
            _fadeContentOut = false;
            if (_content != null && !_contentPlaced)
            {
                _content.Fade(0f, 0f);
            }
        }
        PlaceContent();
    }

    /// <summary>
    /// Keeps the content at the frame's socket once the frame's background is there.
    /// </summary>
    private void PlaceContent()
    {
        if (_contentPlaced && _content != null && _contentHolder != null)
        {
            _content.transform.position = _contentHolder.Socket.position;
        }
    }
}
