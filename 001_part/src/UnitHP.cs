using UnityEngine;

/// <summary>
/// Hit points of a pooled enemy unit. On waking it takes hp, armor and ablate from the settings
/// kit of the unit (UnitController.Kit of its iMove's unit type). A hit loses what the damage
/// exceeds the armor by, and each hit wears the armor down by Ablate. At 0 hp the unit is killed:
/// onUnitKill is raised (pay, statistics, scores, victory) and the unit goes back to the pool.
/// </summary>
public class UnitHP : HP
{
    public override bool CanGotCrosshair
    {
        get { return parentContainer.alive && hp > 0f; }
    }

    public override void WakeUp_DontCallMeManually()
    {
        XmlUnitKit kit = GameSettings.settings.parsed_unit_list[parentContainer.Move.XmlTagUnitType].parsed_kit_list[parentContainer.Unit.Kit];
        InitialHp = kit.hp;
        InitialArmor = kit.armor;
        Ablate = kit.ablate;
        hp = InitialHp;
        armor = InitialArmor;
        base.WakeUp_DontCallMeManually();
    }

    /// <summary>
    /// A unit already killed (back in the pool) takes no more hits, so a kill is counted once even
    /// when one shot carries several effects.
    /// </summary>
    public override void receiveDamage(CastableEffectType Type, float damage)
    {
        if (!parentContainer.alive)
        {
            return;
        }
        hp -= Mathf.Max(damage - armor, 0f);
        armor = Mathf.Max(armor - Ablate, 0f);
        ShowHpBar();
        DeathCheck();
    }

    protected override void DeathCheck()
    {
        if (hp > 0f)
        {
            return;
        }
        if (EventManager.onUnitKill != null)
        {
            EventManager.onUnitKill(parentContainer);
        }
        ReturnToPool();
    }
}
