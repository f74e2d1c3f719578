using UnityEngine;

/// <summary>
/// Movement of a ground enemy unit. Standing on a tile centre, it asks Pathing for the next cell,
/// reserves that tile and moves to its centre in the time per cell of the tile's terrain (Move);
/// while the next cell is its own or another unit's reservation holds it back, it waits (Idle).
/// When the next cell holds the gate it stays and hits the gate every unit cooldown with the
/// unit's effects. On reaching the rally point's tile (the base) it costs the player a life and
/// goes back to the pool.
/// </summary>
public class GroundMove : iMove
{
    private CastableEffect[] _effects;
    private float _cooldown;
    private float _attackTimer;
    private Vector3 _stepStart;
    private float _stepTime;
    private float _stepElapsed;

    public override void DebugInfo()
    {
        Debug.Log(string.Format("{0}: {1} at ({2}, {3}), next ({4}, {5}), {6} s per cell", gameObject.name, Behaviour,
            currentTile.myCell.X, currentTile.myCell.Y, nextTile.myCell.X, nextTile.myCell.Y, curTimePerCell));
    }

    protected override void PostInit()
    {
        XmlUnit unit = GameSettings.settings.parsed_unit_list[XmlTagUnitType];
        _effects = CastableEffect.deserialize(unit.effect_list);
        _cooldown = unit.cooldown;
    }

    protected override void PostWakeUp()
    {
        if (parentContainer.Unit != null)
        {
            SetTimePerCell(parentContainer.Unit.Kit);
        }
        _attackTimer = 0f;
    }

    protected override void PostUpdate()
    {
        base.PostUpdate();

        if (Behaviour == UnitBehave.Move)
        {
            _stepElapsed += Time.deltaTime;
            if (_stepElapsed < _stepTime)
            {
                myTransform.position = _stepStart + (nextTile.Center - _stepStart) * (_stepElapsed / _stepTime);
                return;
            }
            myTransform.position = nextTile.Center;
            currentTile = nextTile;
            if (currentTile == Map.Tiles[new Cell(RallyPoint.RallyPointPosition)])
            {
                GamePlay.DecreaseLives();
                ReturnToPool();
                return;
            }
        }

        Tile next = Map.Tiles[NextCell];
        if (next == null || next == currentTile)
        {
            Wait();
            return;
        }
        if (next.Unit != null && next.Unit.HP is Gate)
        {
            Wait();
            AttackGate(next.Unit);
            return;
        }

        ReservedTile = next;
        nextTile = next;
        _stepStart = myTransform.position;
        _stepTime = GetFullTimePerCell(next.Terrain);
        _stepElapsed = 0f;
        curTimePerCell = _stepTime;
        idleCounter = 0f;
        Behave = UnitBehave.Move;
    }

    private void Wait()
    {
        if (Behaviour != UnitBehave.Idle)
        {
            Behave = UnitBehave.Idle;
        }
        idleCounter += Time.deltaTime;
    }

    /// <summary>
    /// The first hit lands on arrival, the next ones every cooldown seconds.
    /// </summary>
    private void AttackGate(Container gate)
    {
        _attackTimer -= Time.deltaTime;
        if (_attackTimer > 0f)
        {
            return;
        }
        _attackTimer = _cooldown;
        foreach (CastableEffect effect in _effects)
        {
            if (!gate.alive)
            {
                break;
            }
            gate.HP.receiveDamage(effect.type, Random.Range(effect.min, effect.max));
        }
    }
}
