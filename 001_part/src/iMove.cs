/*
 * Abstract movement base for units on the tile map. It keeps per-terrain cell times from the game
 * settings, a temporary slowdown bonus with a timer, the tile the unit stands on and one tile it
 * may reserve. Init reads the speed kit and claims a wave-map slot for the unit name; WakeUp
 * resets tile, bonus, idle state and animation; Hibernate stops tweens and frees the reservation,
 * and each of these ends by calling a Post hook for subclasses. Update runs PostUpdate, which
 * counts the bonus down, then refreshes the distance to the rally point.
 */
using UnityEngine;

public abstract class iMove : ContainerComponent
{
    #region Data

    public XmlTagsUnitType XmlTagUnitType;
    
    public abstract void DebugInfo();

    public float IdleTime
    {
        get { return idleCounter; }
    }

    public float CurrentSpeed
    {
        get { return curTimePerCell; }
    }

    public Cell NextCell
    {
        get { return Pathing.getNextCell(parentContainer); }
    }

    public int UnitTypeID
    {
        get { return unitTypeID; }
    }

    public float CurrentWaveMapValue
    {
        // Reads the wave-map value for this unit type in the cell of the current tile.
        get { return Pathing.getUnitWaveValueInCell(unitTypeID, currentTile.myCell); }
    }

    /// <summary>
    /// How long does it take to reach the cell
    /// </summary>
    protected float curTimePerCell;
    /// <summary>
    /// Fraction added on top of the cell time while the timer runs; 0 means no slowdown.
    /// </summary>
    protected float timePerCellBonus = 0.0f;
    protected float timePerCellBonusTimer = 0.0f;

    protected float idleCounter;

    #endregion

    #region Protected data

    protected Vector3 curMoveDirection;

    protected Tile currentTile;
    protected Tile nextTile;

    #endregion

    #region State management

    private UnitBehave behave;

    private ParticleStarter DustStarter;

    public UnitBehave Behaviour
    {
        get { return behave; }
    }

    protected UnitBehave Behave
    {
        get
        {
            return behave;
        }

        // Setting Move starts the dust particles and any other state stops them; WakeUp writes the
        // field directly, so no emit call happens there.
        set
        {
            behave = value;
            if (behave == UnitBehave.Move)
            {
                if (DustStarter != null)
                {
                    DustStarter.StartEmit();
                }
            }
            else
            {
                if (DustStarter != null)
                {
                    DustStarter.StopEmit();
                }
            }
        }
    }

    #endregion

    #region init/clean up

    public override void Init_DontCallMeManually()
    {
        // Kit index 1 of the unit's settings supplies the starting speeds.
        this.SetTimePerCell(1);
        this.unitTypeID = this.generateUnitID();

        this.DustStarter = this.parentContainer.myGameObject.GetComponentInChildren<ParticleStarter>();

        this.PostInit();
    }

    protected virtual void PostInit()
    {
        // do sometging in subclasses
    }

    public override void WakeUp_DontCallMeManually()
    {
        myTransform.rotation = Quaternion.identity;

        // The current and next tiles both start as the tile under the unit's transform.
        currentTile = Map.Tiles[myTransform];
        nextTile = currentTile;

        this.resetTimePerCellBonus();

        idleCounter = 0.0f;
        behave = UnitBehave.Idle;

        this.AnimateStop();
        this.AnimateMove();

        this.PostWakeUp();
    }

    protected virtual void PostWakeUp()
    {
        // do sometging in subclasses
    }

    public override void Hibernate_DontCallMeManually()
    {
        if (this.gameObject != null)
        {
            iTween.Stop(this.gameObject);
        }

        // Clearing through the property also removes this unit from the tile's Reserved slot.
        ReservedTile = null;

        this.PostHibernate();
    }

    protected virtual void PostHibernate()
    {
        // do sometging in subclasses
    }

    #endregion

    #region Move sorces

    /// <summary>
    /// Seconds per cell for each terrain; these stay -1 until SetTimePerCell reads them.
    /// </summary>
    protected float timePerCellRoad = -1.0f;
    protected float timePerCellPlato = -1.0f;
    protected float timePerCellWater = -1.0f;

    public void SetTimePerCell(int kit)
    {
        this.timePerCellRoad = GameSettings.settings.parsed_unit_list[this.XmlTagUnitType].parsed_kit_list[kit].speed.road;
        this.timePerCellPlato = GameSettings.settings.parsed_unit_list[this.XmlTagUnitType].parsed_kit_list[kit].speed.plato;
        this.timePerCellWater = GameSettings.settings.parsed_unit_list[this.XmlTagUnitType].parsed_kit_list[kit].speed.water;
    }

    #region Update

    private void Update()
    {
        this.PostUpdate();

        // Recomputed every frame after the subclass hook, as the straight-line distance to the
        // rally point.
        this.DistanceToBase = Vector3.Distance(this.gameObject.transform.position, RallyPoint.RallyPointPosition);
    }

    protected virtual void PostUpdate()
    {
        this.updateTimePerCellBonus();
    }

    #endregion

    /// <summary>
    /// Returns time in seconds to pass 1 cell on specific terrain type.
    /// </summary>
    public virtual float GetFullTimePerCell(TerrainType type)
    {
        // Example: a road time of 2.0 s with bonus 0.5 gives 2.0 + 1.0 = 3.0 s per cell.
        float time = this.GetTimePerCell(type);
        return time + (time * timePerCellBonus);
    }

    public float GetTimePerCell(TerrainType terr)
    {
        switch (terr)
        {
            // Spawn, shore and bridge cells use the road speed.
            case TerrainType.Road:
            case TerrainType.Spawn:
            case TerrainType.Shore:
            case TerrainType.Bridge:
                return this.timePerCellRoad;

            case TerrainType.Plato:
                return this.timePerCellPlato;

            case TerrainType.Water:
                return this.timePerCellWater;
            default:
                // Unknown terrain yields -1, which GetFullTimePerCell scales to -(1 + bonus), for
                // example -1.5 at bonus 0.5.
                return -1.0f;
        }
    }

    public float DistanceToBase { get; private set; }

    #endregion

    #region Helpers

    /// <summary>
    /// Returns the slot already given to this game object name; otherwise claims the first slot
    /// with an empty name and builds its wave map, and with no slot left it logs and returns -1.
    /// </summary>
    private int generateUnitID()
    {
        string name = this.gameObject.name;

        for (int i = 0; i < Pathing.unitNames.Length; i++)
        {
            if (Pathing.unitNames[i] == name)
            {
                return i;
            }
        }

        for (int i = 0; i < Pathing.unitNames.Length; i++)
        {
            if (Pathing.unitNames[i] == string.Empty)
            {
                Pathing.unitNames[i] = name;
                Pathing.initWaveMap(i, this.gameObject);
                return i;
            }
        }

        Debug.Log("Failed to allocate waveMap for that unit type.");
        return -1;
    }

    protected bool facedNextCell
    {
        get
        {
            // The getter also stores the flat direction to the next tile's centre in
            // curMoveDirection.
            curMoveDirection = nextTile.Center - myTransform.position;
            curMoveDirection.y = 0;
            Vector3 forward = myTransform.forward;
            forward.y = 0;
            float angle = Vector3.Angle(forward, curMoveDirection);

            // The unit counts as facing the next tile when the horizontal angle to it is at most
            // 40 degrees.
            if (Mathf.Abs(angle) > 40)
            {
                return false;
            }

            return true;
        }
    }

    protected int unitTypeID = -1;

    protected void AnimateStop()
    {
        if (parentContainer.animation != null)
        {
            parentContainer.animation.PlayStop();
        }
    }

    protected void AnimateMove()
    {
        if (parentContainer.animation != null)
        {
            parentContainer.animation.PlayMove();
        }
    }

    #endregion

    private Tile reservedTile;

    protected Tile ReservedTile
    {
        get
        {
            return reservedTile;
        }

        // The old tile's Reserved slot is cleared before the new tile is claimed, so a unit holds
        // at most one reservation; assigning null only releases it.
        set
        {
            if (value == null)
            {
                if (reservedTile != null)
                {
                    reservedTile.Reserved = null;
                }
                reservedTile = null;
            }
            else
            {
                if (reservedTile != null)
                {
                    reservedTile.Reserved = null;
                    reservedTile = value;
                    reservedTile.Reserved = this.parentContainer;
                }
                else
                {
                    reservedTile = value;
                    reservedTile.Reserved = this.parentContainer;
                }
            }
        }
    }

    #region Bonus
    public virtual void SetTimePerCellBonus(float bonus, float duration)
    {
        // A non-positive bonus or duration is ignored, leaving any current bonus in place.
        if (bonus > 0.0f && duration > 0.0f)
        {
            this.timePerCellBonus = bonus;
            this.timePerCellBonusTimer = duration;

            this.resetSpeed();
            // Set after resetSpeed, which clears it.
            parentContainer.HP.isVulnerable = true;
        }
    }

    public virtual void resetTimePerCellBonus()
    {
        // Vulnerability, bonus and timer are cleared together, returning the unit to its base
        // speed state.
        parentContainer.HP.isVulnerable = false;

        this.timePerCellBonus = 0.0f;
        this.timePerCellBonusTimer = 0.0f;

        this.resetSpeed();
    }

    protected virtual void updateTimePerCellBonus()
    {
        if (this.timePerCellBonusTimer > 0.0f)
        {
            // Counts down by frame time; a 2 s bonus at 0.5 s frames ends on the fourth frame.
            this.timePerCellBonusTimer -= Time.deltaTime;
            if (this.timePerCellBonusTimer <= 0.0f)
            {
                this.resetTimePerCellBonus();
            }
        }
    }

    protected virtual void resetSpeed()
    {
        // Subclasses can override this to reapply speed; the base version only clears
        // vulnerability.
        parentContainer.HP.isVulnerable = false;
    }

    public bool isSlowed = false;

    #endregion
}
