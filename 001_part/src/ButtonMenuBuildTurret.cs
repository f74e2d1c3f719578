/*
 * HUD button that opens the turret build menu when pressed and shows a full-colour or a faded icon
 * depending on whether any of four tower types is affordable. The icon is a pooled child that is
 * swapped only when availability changes between frames, so it is not returned and fetched on
 * every Update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ButtonMenuBuildTurret : ButtonBase
{
    #region Icon logic

    [SerializeField] private GameObject _fullColorIcon;
    [SerializeField] private GameObject _fadedIcon;

    private Container _icon;

    #endregion

    #region Icon position

    [SerializeField] private Vector3 _localOnScreenPosition  = Vector3.zero;
    [SerializeField] private Vector3 _localOutOfScreenPosition = Vector3.zero;
    [SerializeField] private Vector2 _iconSize = Vector3.zero;

    #endregion

    private bool _gotMoney = true;

    public override void Init_DontCallMeManually()
    {
        base.Init_DontCallMeManually();
    }

    protected override void PostWakeUp()
    {
        base.PostWakeUp();

        this._gotMoney = CalculateTowerAvailability();
        // Picks the icon for the current money at wake-up; Update swaps it only after this value
        // changes.
        this.WakeUpIcon(this._gotMoney ? this._fullColorIcon : this._fadedIcon);
    }

    protected override void Action()
    {
        
    }

    protected override void Pressed()
    {
        myGUI.ShowMenu("MenuBuildTurret");
    }

    /// <summary>
    /// Tower types checked for affordability; the first one that fits the money ends the search.
    /// </summary>
    private static List<XmlTagsUnitType> _towerTypes = new List<XmlTagsUnitType>
                                                           {
                                                               XmlTagsUnitType.minigun,
                                                               XmlTagsUnitType.rlauncher, 
                                                               XmlTagsUnitType.diz,
                                                               XmlTagsUnitType.radar                                                               
                                                           };
    private void Update()
    {
        // Every frame resets the button to its out-of-screen local position.
        this.myTransform.localPosition = this._localOutOfScreenPosition;

        bool newGotMoney = this.CalculateTowerAvailability();
        if (newGotMoney == this._gotMoney)
        {
            return;
        }

        this._gotMoney = newGotMoney;
        this.WakeUpIcon(this._gotMoney ? this._fullColorIcon : this._fadedIcon);
    }

    /// <summary>
    /// Any current icon is returned to the pool first; a null prefab leaves the button with no
    /// icon.
    /// </summary>
    private void WakeUpIcon(GameObject prefab)
    {
        if(this._icon != null)
        {
            this._icon.ReturnToPool();
            this._icon = null;
        }

        if(prefab == null)
        {
            return;
        }

        this._icon = ObjectPool.Get(prefab);
        if(this._icon.Image != null)
        {
            this._icon.Image.SetImageSize(this._iconSize);
        }
        this._icon.WakeUp(this.myTransform, this.IconLocalPoition);
    }

    private bool CalculateTowerAvailability()
    {
        foreach (var towerType in _towerTypes)
        {
            // Example: costs of 100, 150, 200 and 250 with money 120 return true at the first
            // type; money 90 returns false.
            int towerCost = (int) TowerCost.GetTowerBuildCostByType(towerType);
            // Exact money for a tower is enough, as when it is built.
            if (towerCost <= GamePlay.Money)
            {
                return true;
            }
        }

        return false;
    }
}
