using UnityEngine;

/// <summary>
/// The text object of the font prefabs that Strings.Create takes from the pool (and TextBox
/// wraps). It shows one string, a format string filled with its arguments (Text), at an offset
/// from its anchor, with an alignment, a scale and the colour of its Mesh. A text given a
/// LifeTime floats by MoveSpeed (GUI units a second), fades out over its last FadeTime seconds,
/// and goes back to the pool; with ScaleJump it starts 1.5 times bigger and shrinks to its scale
/// in a quarter second. Its Fader and Blinker drive the alpha of the mesh colour.
/// </summary>
public class ToolkitTextComponent : ContainerComponent, IAlphaChangable
{
    private const float ScaleJumpTime = 0.25f;
    private const float ScaleJumpFactor = 1.5f;

    public ToolkitTextMesh Mesh = new ToolkitTextMesh();
    public SpriteLayer DrawLayer = SpriteLayer.l30_MenuText;
    public Vector2 MoveSpeed = Vector2.zero;
    public float LifeTime;
    public float FadeTime;
    public bool ScaleJump;
    public Blinker Blinker;
    public Fader Fader;

    private string _format = string.Empty;
    private object[] _textParams;
    private string _text = string.Empty;
    private float _scale = 1f;
    private float _height;
    private float _age;

    private Color _defaultColor;
    private Vector2 _defaultMoveSpeed;
    private float _defaultLifeTime;
    private float _defaultFadeTime;
    private bool _defaultScaleJump;

    /// <summary>
    /// The text shown: the format string filled with its arguments.
    /// </summary>
    public string Text
    {
        get { return _text; }
    }

    /// <summary>
    /// Height of the shown text: its lines times the line height, times its scale.
    /// </summary>
    public float Height
    {
        get { return _height; }
    }

    #region Container calls

    /// <summary>
    /// Keeps the prefab's settings, which every use from the pool starts with.
    /// </summary>
    public override void Init_DontCallMeManually()
    {
        _defaultColor = Mesh.color;
        _defaultMoveSpeed = MoveSpeed;
        _defaultLifeTime = LifeTime;
        _defaultFadeTime = FadeTime;
        _defaultScaleJump = ScaleJump;
    }

    public override void WakeUp_DontCallMeManually()
    {
        Mesh.color = _defaultColor;
        MoveSpeed = _defaultMoveSpeed;
        LifeTime = _defaultLifeTime;
        FadeTime = _defaultFadeTime;
        ScaleJump = _defaultScaleJump;
        _age = 0f;
        Fader = new Fader(this);
        Blinker = new Blinker(this);
    }

    public override void Hibernate_DontCallMeManually()
    {
        Fader = null;
        Blinker = null;
    }

    #endregion

    #region Text

    /// <summary>
    /// Shows the string as it is (already formatted).
    /// </summary>
    public void SetText(string text)
    {
        _format = text;
        _textParams = null;
        Commit();
    }

    /// <summary>
    /// Shows the format string filled with the arguments, at anchorOffset from the anchor (which
    /// becomes the text's parent), with the alignment and scale given.
    /// </summary>
    public void SetTextProperties(string text, Transform anchor, Vector3 anchorOffset, HorizontalAlign horizontalAlign, VerticalAlign verticalAlign, float scale, object[] textParams)
    {
        _format = text;
        _textParams = textParams;
        _scale = scale;

        if (anchor != null && myTransform.parent != anchor)
        {
            myTransform.parent = anchor;
        }
        myTransform.localPosition = anchorOffset;
        myTransform.localScale = Vector3.one * scale;
        Commit();
    }

    /// <summary>
    /// Builds the shown text and its height from the current settings.
    /// </summary>
    public void Commit()
    {
        string format = _format ?? string.Empty;
        _text = _textParams != null && _textParams.Length > 0 ? string.Format(format, _textParams) : format;
        int lines = _text.Length == 0 ? 0 : _text.Split('\n').Length;
        _height = lines * Strings.GetLineHeight() * _scale;
    }

    #endregion

    private void Update()
    {
        if (Fader != null)
        {
            Fader.Update();
        }
        if (Blinker != null)
        {
            Blinker.Update();
        }

        if (LifeTime <= 0f)
        {
            return;
        }
        _age += Time.deltaTime;
        if (_age >= LifeTime)
        {
            ReturnToPool();
            return;
        }

        myTransform.localPosition += new Vector3(MoveSpeed.x * Time.deltaTime, MoveSpeed.y * Time.deltaTime, 0f);

        if (ScaleJump)
        {
            float jump = _age < ScaleJumpTime ? ScaleJumpFactor - (ScaleJumpFactor - 1f) * (_age / ScaleJumpTime) : 1f;
            myTransform.localScale = Vector3.one * (_scale * jump);
        }

        if (FadeTime > 0f && LifeTime - _age < FadeTime)
        {
            SetMeshAlpha((LifeTime - _age) / FadeTime);
        }
    }

    private void SetMeshAlpha(float alpha)
    {
        Color color = Mesh.color;
        color.a = Mathf.Clamp01(alpha);
        Mesh.color = color;
    }

    float IAlphaChangable.CurrentAlpha
    {
        get { return Mesh.color.a; }
    }

    void IAlphaChangable.SetAlpha(float alpha)
    {
        SetMeshAlpha(alpha);
    }
}
