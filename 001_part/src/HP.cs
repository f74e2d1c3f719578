using UnityEngine;

/// <summary>
/// Hit points and armor of a pooled object, with an optional HP bar that shows for a while after
/// ShowHpBar (always, with AlwaysShowHPBar) and is as wide as the share of HP left. Update runs
/// AdditionalUpdate, which subclasses extend; DeathCheck decides what happens when HP runs out.
/// </summary>
public abstract class HP : iHP
{
    public float hp;
    public float InitialHp;
    public float armor;
    public float InitialArmor;

    public float Ablate;

    public bool AlwaysShowHPBar;

    /// <summary>
    /// Pooled bar image (optional), woken at HpBarOffset under the object; full HP is HpBarSize.
    /// </summary>
    public GameObject HpBarPrefab;
    public Vector3 HpBarOffset = new Vector3(0f, 2f, 0f);
    public Vector2 HpBarSize = new Vector2(40f, 4f);
    public float HpBarShowTime = 2f;

    private Container _hpBar;
    private float _hpBarHideTime;

    public override void Init_DontCallMeManually()
    {
    }

    public override void WakeUp_DontCallMeManually()
    {
        if (AlwaysShowHPBar)
        {
            ShowHpBar();
        }
    }

    public override void Hibernate_DontCallMeManually()
    {
        HideHpBar();
    }

    public void ShowHpBar()
    {
        _hpBarHideTime = Time.time + HpBarShowTime;
        if (_hpBar == null && HpBarPrefab != null)
        {
            _hpBar = ObjectPool.Get(HpBarPrefab);
            _hpBar.WakeUp(myTransform, HpBarOffset);
        }
    }

    private void HideHpBar()
    {
        if (_hpBar != null)
        {
            _hpBar.ReturnToPool();
            _hpBar = null;
        }
    }

    private void Update()
    {
        AdditionalUpdate();
    }

    protected virtual void AdditionalUpdate()
    {
        if (_hpBar == null)
        {
            return;
        }
        if (!AlwaysShowHPBar && Time.time >= _hpBarHideTime)
        {
            HideHpBar();
        }
        else if (_hpBar.Image != null && InitialHp > 0f)
        {
            _hpBar.Image.SetImageSize(new Vector2(HpBarSize.x * Mathf.Clamp01(hp / InitialHp), HpBarSize.y));
        }
    }

    protected abstract void DeathCheck();
}
