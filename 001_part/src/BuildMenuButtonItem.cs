/*
 * Build menu entry for one turret: it shows the turret's build price, fades itself when money is
 * short and, when pressed with enough money, asks the parent menu to start dragging that turret.
 * The unit type is read once at wake-up from a pooled instance of the prefab. The price is looked
 * up again on each money change, and Update runs CheckState every frame so the Locked state
 * follows the money total.
 */
using System;
using System.Linq;
using UnityEngine;

public sealed class BuildMenuButtonItem : ButtonBase
{
    public GameObject turretToSpawn;

    public static bool CameraLocked = false;

    private XmlTagsUnitType towerType;
    private int towerCost;

    protected override void PostWakeUp()
    {
        _defaultAlign = HorizontalAlign.Center;
        subStringOffset = new Vector2(0.0f, -45.0f);

        // A pooled instance is taken only to read its unit type and is returned straight after, so
        // no turret is left in the scene.
        Container turret = ObjectPool.Get(turretToSpawn);
        this.towerType = turret.Shoot.UnitType;
        this.towerCost = (int)TowerCost.GetTowerBuildCostByType(this.towerType);

		turret.ReturnToPool();

        SubString = string.Format("${0}", this.towerCost);

        // Unsubscribed in Hibernate, so a hibernated button stops reacting to money changes.
        EventManager.onMoneyChange += CheckButton;

        if (this.towerCost <= GamePlay.Money)
        {
            m_state = ButtonState.Up;
            SetEnabledState();
        }
    }

    public override void Hibernate_DontCallMeManually()
    {
        
        EventManager.onMoneyChange -= CheckButton;
        base.Hibernate_DontCallMeManually();
    }

    #region Money altering

    private void CheckButton(float deltaAmount)
    {
        this.towerCost = (int)TowerCost.GetTowerBuildCostByType(this.towerType);
        SubString = string.Format("${0}", this.towerCost);
        if (this.towerCost <= GamePlay.Money)
        {
            this.SetEnabledState();
        }
        else
        {
            this.SetDisabledState();
        }
    }

    #endregion

    #region User iteraction

    protected override void Pressed()
    {
        // A time scale of 0 blocks the drag; a press that cannot build locks camera scrolling
        // instead.
        if (Time.timeScale > 0.0f && GamePlay.Money >= towerCost)
        {
            parentMenu.Command(iTween.Hash("TurretToSpawn", turretToSpawn, "MenuState", MenuState.TurretDrag, "ResetButtons", true));

            var result = from item in transform.parent.GetComponentsInChildren<BuildMenuButtonItem>()
                         where (item != this)
                         select item;
            // Other entries under the same parent are rechecked with checkForDown false, so only
            // Locked ones change unless money is short.
            foreach (var item in result)
            {
                item.CheckState(false);
            }

            m_state = ButtonState.Down;
            this.SetDisabledState();
        }
        else
        {
            CameraLocked = true;
            CameraGame.ScrollLock = true;
        }
    }

    protected override void Action()
    {
        
    }

    #endregion

    /// <summary>
    /// Money below cost always locks the button; otherwise a Locked button is freed, and
    /// checkForDown also lifts a Down one. Example: cost 150 and money 100 give Locked; money 200
    /// with state Down stays Down unless checkForDown is true.
    /// </summary>
    public void CheckState(bool checkForDown)
    {
        if (GamePlay.Money < this.towerCost)
        {
            m_state = ButtonState.Locked;
            this.SetDisabledState();
        }
        else if (m_state == ButtonState.Locked || checkForDown)
        {
            m_state = ButtonState.Up;
            this.SetEnabledState();
        }
    }

    #region Colour

    private void SetDisabledState()
    {
        // White with alpha 1 - 0.4 = 0.6, so the icon and the price fade rather than vanish.
        Color color = Color.white + new Color(0.0f, 0.0f, 0.0f, -0.4f);
        
        if (this.buttonIcon != null && this.buttonIcon.Image != null)
        {
            this.buttonIcon.Image.SetColor(color);
        }
        
        SetSubstringColor(color);
    }

    private void SetEnabledState()
    {
        if(this.buttonIcon != null && this.buttonIcon.Image != null)
        {
            this.buttonIcon.Image.SetColor(Color.white);
        }
        
        SetSubstringColor(Color.white);
    }
    #endregion

    private void Update()
    {
        this.CheckState(false);
    }
}
