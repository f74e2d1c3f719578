using System.Collections;
using UnityEngine;

/// <summary>
/// The build menu of a mission (prefab "MenuBuildTurret"). Its buttons are one BuildMenuButtonItem
/// per tower, and BuildMenuButtonOk and BuildMenuButtonCancel, which only show while a turret is
/// being placed. Picking an item (MenuState TurretDrag) puts that turret on the first free
/// BuildPlace; touching another free place moves it there; Ok (SpawnTurret) pays the tower's cost
/// and leaves the tower standing there, counted in the mission statistics, so the next tower costs
/// more; Cancel (MenuState TurretSelect) takes the turret away. Camera scrolling is locked while a
/// turret is placed.
/// </summary>
public class MenuBuildTurret : MenuBase
{
    private MenuState _state = MenuState.TurretSelect;
    private GameObject _turretToSpawn;
    private Container _turret;
    private BuildPlace _place;

    protected override void PostWakeUp()
    {
        base.PostWakeUp();
        _state = MenuState.TurretSelect;
        ShowPlacingButtons(false);
    }

    protected override void PostHibernate()
    {
        if (_state == MenuState.TurretDrag)
        {
            CameraGame.ScrollLock = false;
        }
        RemoveTurret();
        base.PostHibernate();
    }

    public override void Command(Hashtable args)
    {
        if (args.Contains("ResetButtons"))
        {
            ResetItems();
        }
        if (args.Contains("TurretToSpawn"))
        {
            _turretToSpawn = (GameObject)args["TurretToSpawn"];
        }
        if (args.Contains("MenuState"))
        {
            SetState((MenuState)args["MenuState"]);
        }
        if (args.Contains("BuildPlace"))
        {
            MoveTurret((BuildPlace)args["BuildPlace"]);
        }
        if (args.Contains("SpawnTurret"))
        {
            SpawnTurret();
        }
    }

    private void SetState(MenuState state)
    {
        RemoveTurret();
        _state = state;
        if (state == MenuState.TurretDrag)
        {
            _place = BuildPlace.FirstFree();
            if (_place != null)
            {
                _turret = ObjectPool.Get(_turretToSpawn);
                _turret.WakeUp(_place.transform.position);
            }
            CameraGame.ScrollLock = true;
            ShowPlacingButtons(true);
        }
        else
        {
            ShowPlacingButtons(false);
            ResetItems();
        }
    }

    private void MoveTurret(BuildPlace place)
    {
        if (_state != MenuState.TurretDrag || place.Tower != null)
        {
            return;
        }
        _place = place;
        if (_turret == null)
        {
            _turret = ObjectPool.Get(_turretToSpawn);
            _turret.WakeUp(place.transform.position);
        }
        _turret.myTransform.position = place.transform.position;
    }

    private void SpawnTurret()
    {
        if (_state != MenuState.TurretDrag || _turret == null)
        {
            return;
        }
        int cost = (int)TowerCost.GetTowerBuildCostByType(_turret.Shoot.UnitType);
        if (cost <= GamePlay.Money)
        {
            // Counted before paying, so the price labels that the money change refreshes show the
            // next tower's price.
            TowerCost.CountTower();
            GamePlay.WithdrawCash(cost);
            GamePlay.GameStatistics.TowerBuilt(_turret.Shoot.UnitType);
            _place.Tower = _turret;
            if (_turret.Tower != null)
            {
                _turret.Tower.Place = _place;
            }
            _turret = null;
        }
        SetState(MenuState.TurretSelect);
    }

    /// <summary>
    /// Takes away a turret that is being placed and not built.
    /// </summary>
    private void RemoveTurret()
    {
        if (_turret != null)
        {
            _turret.ReturnToPool();
            _turret = null;
        }
        _place = null;
    }

    private void ShowPlacingButtons(bool show)
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            if (buttons[i] == null || !(buttons[i].Button is BuildMenuButtonOk || buttons[i].Button is BuildMenuButtonCancel))
            {
                continue;
            }
            if (show)
            {
                buttons[i].WakeUp(myTransform, ButtonPositions != null && i < ButtonPositions.Length ? ButtonPositions[i] : Vector2.zero);
            }
            else
            {
                buttons[i].Disable();
            }
        }
    }

    private void ResetItems()
    {
        foreach (BuildMenuButtonItem item in GetComponentsInChildren<BuildMenuButtonItem>())
        {
            item.CheckState(true);
        }
    }
}
