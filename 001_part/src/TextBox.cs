/*
 * A pooled UI text box that owns a text mesh and an optional background taken from the object
 * pool. WakeUp acquires the background and builds or refreshes the text through UpdateText;
 * Hibernate returns both to the pool, so SetText, SetAlpha, Height and CurrentAlpha need a prior
 * wake-up. The text is kept as a format string plus TextParamList so UpdateText can apply it
 * again.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TextBox : ContainerComponent, IBlinkable, IFadeable, IAlphaChangable
{
    private const int GameObjectLayer = 8;

    public string Text;
    public FontType TextFont;
    /// <summary>
    /// -1 means Text is used as it is; any other value makes UpdateText reload Text from the string
    /// table.
    /// </summary>
    public int StringID = -1;

    public Color TextColor = Color.white;
    public HorizontalAlign HorizontalAlign = HorizontalAlign.Center;
    public VerticalAlign VerticalAlign = VerticalAlign.Center;
    public GameObject Background;
    public Vector2 Size;
    public Vector2 AnchorOffset = new Vector2(5, 15);

    /// <summary>
    /// Parameters are stored as strings, so reformatting later uses their string form.
    /// </summary>
    public List<string> TextParamList = new List<string>();
    public bool SmoothTextAppear;

    private ToolkitTextComponent _text;
    private Container _background;

    [SerializeField]
    private float _scale = 1.0f;
    
    public float Height
    {
        get { return _text.Height; }
    }

    public Blinker Blinker
    {
        get { return _text != null ? _text.Blinker : null; }
    }

    public Fader Fader
    {
        get { return _text != null ? _text.Fader : null; }
    }

    public override void Init_DontCallMeManually()
    {
        myTransform.gameObject.layer = GameObjectLayer;
    }

    /// <summary>
    /// Releases the pooled parts and nulls the references so the next wake-up acquires new ones.
    /// </summary>
    public override void Hibernate_DontCallMeManually()
    {
        if (_background != null)
        {
            _background.ReturnToPool();
            _background = null;
        }

		if (_text != null)
		{
            _text.ReturnToPool();
            _text = null;
		}
    }

    /// <summary>
    /// A fresh background is taken on each wake-up and sized to Size before being attached.
    /// </summary>
    public override void WakeUp_DontCallMeManually()
    {
        if (Background != null)
        {
            _background = ObjectPool.Get(Background);
            _background.Image.SetImageSize(Size);
            _background.WakeUp(transform);
        }

        UpdateText();
    }

    public void SetText(string theText, params object[] textParams)
    {
        var str = theText;
        if (textParams != null && textParams.Length > 0)
        {
            str = string.Format(str, textParams);
        }

        _text.SetText(str);
        
        // Stores the unformatted text so a later UpdateText can format it again with
        // TextParamList.
        Text = theText;

        TextParamList.Clear();
        if (textParams != null && textParams.Length > 0)
        {
            TextParamList.AddRange(textParams.Select(x => System.Convert.ToString(x)));
        }
    }
    
    /// <summary>
    /// Sets StringID, so later UpdateText calls reload this id from the table.
    /// </summary>
    public void SetText(int stringId, params object[] textParams)
    {
        StringID = stringId;
        
        var str = Strings.Get(stringId);
        if (textParams != null && textParams.Length > 0)
        {
            str = string.Format(str, textParams);
        }

        _text.SetText(str);

        Text = Strings.Get(stringId);

        TextParamList.Clear();
        if (textParams != null && textParams.Length > 0)
        {
            TextParamList.AddRange(textParams.Select(x => System.Convert.ToString(x)));
        }
    }

    public void UpdateText()
    {
        if (StringID != -1)
        {
            Text = Strings.Get(StringID);
        }
        else if (string.IsNullOrEmpty(Text))
        {
            // An empty text is replaced by a single space before the mesh is built.
            Text = " ";
        }
        
        if (_text == null)
        {
            _text = Strings.Create(Text, transform, AnchorOffset, HorizontalAlign, VerticalAlign, TextFont, _scale, TextParamList.Cast<object>().ToArray()); 
        }
        else
        {
            _text.SetTextProperties(Text, transform, AnchorOffset, HorizontalAlign, VerticalAlign, _scale, TextParamList.Cast<object>().ToArray());
        }

        _text.Mesh.color = TextColor;
        _text.DrawLayer = SpriteLayer.l30_MenuText;
        _text.Commit();
    }

    public void Clear()
    {
        Text = " ";
        UpdateText();
    }

    public void SetAlpha(float alpha)
    {
        // change color
        var color = _text.Mesh.color;
        color.a = alpha;
        // Saves the alpha into TextColor so a later UpdateText keeps it.
        TextColor = color;

        _text.Mesh.color = color;
        _text.Commit();
    }

    public float CurrentAlpha
    {
        get { return _text.Mesh.color.a; }
    }
}
