using UnityEngine;

/// <summary>
/// A button that shows a hint while it is held: the hint made from HintPrefab (its TextBox shows
/// HintStringID) appears at HintOffset on a press and goes on release or cancel. SetAlpha fades the
/// whole button (its images and texts).
/// </summary>
public abstract class ButtonHinted : ButtonBase
{
    /// <summary>
    /// Prefab of the hint; null for none.
    /// </summary>
    public GameObject HintPrefab;

    /// <summary>
    /// Id of the hint's text in Strings; -1 to keep the prefab's text.
    /// </summary>
    public int HintStringID = -1;

    /// <summary>
    /// Position of the hint relative to the button.
    /// </summary>
    public Vector2 HintOffset = new Vector2(0f, 60f);

    private Container _hint;

    protected override void Pressed()
    {
        base.Pressed();
        ShowHint();
    }

    protected override void Released()
    {
        HideHint();
        base.Released();
    }

    protected override void Canceled()
    {
        HideHint();
        base.Canceled();
    }

    public override void Hibernate_DontCallMeManually()
    {
        HideHint();
        base.Hibernate_DontCallMeManually();
    }

    /// <summary>
    /// Sets the alpha of every image and text of the button.
    /// </summary>
    public void SetAlpha(float alpha)
    {
        foreach (MonoBehaviour behaviour in GetComponentsInChildren<MonoBehaviour>())
        {
            IAlphaChangable target = behaviour as IAlphaChangable;
            if (target != null)
            {
                target.SetAlpha(alpha);
            }
        }
    }

    private void ShowHint()
    {
        if (HintPrefab == null || _hint != null)
        {
            return;
        }
        _hint = ObjectPool.Get(HintPrefab);
        if (_hint.TextBox != null && HintStringID >= 0)
        {
            _hint.TextBox.StringID = HintStringID;
        }
        _hint.WakeUp(myTransform, HintOffset);
    }

    private void HideHint()
    {
        if (_hint != null)
        {
            _hint.ReturnToPool();
            _hint = null;
        }
    }
}
