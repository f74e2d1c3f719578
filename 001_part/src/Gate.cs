/*
 * Controls the player's base as an HP unit: waking up restores it, claims its map tile and
 * subscribes to rally point presses, and hibernating undoes all three. While the rally point is
 * held, AdditionalUpdate heals a fixed step every half second and pays for it with tech through
 * GamePlay.WithdrawTech. Incoming damage drives voice and alert sounds and DeathCheck, which swaps
 * among four visual stages as hp drops below 66 %, 33 % and zero. At zero the gate sets
 * GamePlay.IsGateDestroyed, which keeps the mission from three stars, and returns to the pool.
 */
using System;
using System.Globalization;
using UnityEngine;

public class Gate : HP
{
	private delegate void DelegateVoidType(string val);

	private const float healInterval = 0.5f;

	/// <summary>
	/// Minimum real seconds between two gate_attacked sound effects.
	/// </summary>
	private const float alertSoundInterval = 15f;

	public GameObject[] stagesPrefabs;

	/// <summary>
	/// Set on wake-up and cleared on hibernation, so it points to the active gate or is null.
	/// </summary>
	public static Gate Instance = null;

	/// <summary>
	/// Instances of stagesPrefabs parented to the gate: index 0 is the intact look and 3 the
	/// destroyed one.
	/// </summary>
	private GameObject[] stages;

	private Cell myCell;

	private bool doHeal;

	private float healSpeed;

	private float HealTimer;

	/// <summary>
	/// Hp healed per tech point, taken from the HealBaseBase skill; at 0, no healing happens.
	/// </summary>
	private float hpForOneOT;

	/// <summary>
	/// Starts at -1 so the first SetActiveStage(0) is never skipped as a repeat.
	/// </summary>
	private int curStage = -1;

	private float alertSoundTimestamp;

	/// <summary>
	/// Real seconds that must build up before the next spoken damage alert.
	/// </summary>
	[SerializeField]
	private float _damageSpeechAlertDelay = 15f;

	private float _currentDamageSpeechAlertTimer;

	public override bool CanGotCrosshair
	{
		get
		{
			return false;
		}
	}

	public override void Init_DontCallMeManually()
	{
		this.AlwaysShowHPBar = true;
		base.Init_DontCallMeManually();
		this.InitialHp = GameSettings.settings.parsed_building_list[XmlTagsUnitType.gate].hp;
		this.InitialArmor = 0f;
		this.Ablate = 0f;
		this.hpForOneOT = GamePlay.SkillManager.GetSkillBonus(SkillTitle.HealBaseBase);
		this.stages = new GameObject[this.stagesPrefabs.Length];
		for (int i = 0; i < this.stages.Length; i++)
		{
			// Each stage sits half a unit below the gate and starts hidden.
			this.stages[i] = (UnityEngine.Object.Instantiate(this.stagesPrefabs[i], Vector3.zero, Quaternion.identity) as GameObject);
			this.stages[i].transform.parent = base.transform;
			this.stages[i].transform.localPosition = new Vector3(0f, -0.5f, 0f);
			this.stages[i].SetActiveRecursively(false);
		}
		this._currentDamageSpeechAlertTimer = 0f;
	}

	protected override void AdditionalUpdate()
	{
		base.AdditionalUpdate();
		// Dividing by timeScale turns this into roughly real seconds; a paused frame adds nothing.
		if (Time.timeScale > 0f)
		{
			this._currentDamageSpeechAlertTimer += Time.deltaTime / Time.timeScale;
		}
		if (this.doHeal)
		{
			if (this.HealTimer >= healInterval)
			{
				// With InitialHp 1000 the step is 10 hp; at 2 hp per tech point it costs 5 tech,
				// truncated. If tech runs short the timer is not reset, so the step is tried again
				// every frame.
				int techCost = (int)(this.healSpeed / this.hpForOneOT);
				if (this.hpForOneOT > 0f && this.hp < this.InitialHp && this.hp > 0f && GamePlay.WithdrawTech(techCost))
				{
					this.hp += this.healSpeed;
					// Clamped so that healing never goes above InitialHp.
					this.hp = ((this.hp <= this.InitialHp) ? this.hp : this.InitialHp);
					this.HealTimer = 0f;
					this.ShowPopUpHealedHP(this.healSpeed);
				}
			}
			else
			{
				this.HealTimer += Time.deltaTime;
			}
		}
		// Points the tile back at the gate whenever something else has been written there while
		// the gate is alive.
		if (this.parentContainer.alive && Map.Tiles[this.myCell].Unit != this.parentContainer)
		{
			Map.Tiles[this.myCell].Unit = this.parentContainer;
		}
	}

	private void ShowPopUpHealedHP(float healedhp)
	{
		Vector2 floatingSpeed = new Vector2(0f, 30f);
		ToolkitTextComponent text = null;
		Color strClr = Const.green;
		int offset = 49;
		Gate.DelegateVoidType showString = delegate(string val)
		{
			// The delegate assigns text, which is used after the call to set ScaleJump; a heal of
			// 10 shows "+10hp" rising 30 units per second.
			text = Strings.Create(val, base.transform, new Vector2(-5f, (float)offset), HorizontalAlign.Left, VerticalAlign.Center, FontType.Small, 1f, new object[0]);
			text.MoveSpeed = floatingSpeed;
			text.LifeTime = 1.7f;
			text.Mesh.color = strClr;
			text.FadeTime = 0.3f;
		};
		showString("+" + ((int)healedhp).ToString(CultureInfo.InvariantCulture) + "hp");
		text.ScaleJump = true;
	}

	public override void WakeUp_DontCallMeManually()
	{
		base.WakeUp_DontCallMeManually();
		Gate.Instance = this;
		this.hp = this.InitialHp;
		this.armor = this.InitialArmor;
		this.SetActiveStage(0);
		this.myCell = new Cell(base.transform.position);
		Map.Tiles[this.myCell].Unit = this.parentContainer;
		// On continue, the saved hp replaces full hp, and 0 or below becomes 1 so the gate is not
		// destroyed on load; DeathCheck then picks the matching stage.
		if (!GamePlay.IsNewGame)
		{
			this.hp = Persist.GetValue<float>(SavedParam.GateHp.ToString());
			if (this.hp <= 0f)
			{
				this.hp = 1f;
			}
			this.DeathCheck();
		}
		// Each heal step is 1 % of the initial hp.
		this.healSpeed = this.InitialHp * 0.01f;
		EventManager.RallyPointPressed += new VoidEventHandler(this.StartHealing);
		EventManager.RallyPointReleased += new VoidEventHandler(this.EndHealing);
		if (EventManager.OnGateWakeUp != null)
		{
			EventManager.OnGateWakeUp();
		}
	}

	public void ResetHP()
	{
		this.hp = this.InitialHp;
		this.armor = this.InitialArmor;
		this.SetActiveStage(0);
		// With hp full, DeathCheck leaves stage 0 in place.
		this.DeathCheck();
		SoundManager.instance.fx.Stop(SoundTrack.gate_restore);
	}

	public override void Hibernate_DontCallMeManually()
	{
		base.Hibernate_DontCallMeManually();
		Map.Tiles[this.myCell].Unit = null;
		// Frees the tile and rebuilds the wave maps, so pathing no longer sees the gate on that
		// cell.
		Pathing.refreshWaveMaps();
		Gate.Instance = null;
		EventManager.RallyPointPressed -= new VoidEventHandler(this.StartHealing);
		EventManager.RallyPointReleased -= new VoidEventHandler(this.EndHealing);
		this.doHeal = false;
	}

	public override void receiveDamage(CastableEffectType Type, float damage)
	{
		float oldHp = this.hp;
		this.hp -= damage;
		GamePlay.GameTutorial.ShowTutorial(TutorialEvents.FirstEnemyUnitAttack, this.parentContainer, Vector3.zero, 0f);
		// Percentages are truncated, and each sound plays only when a hit carries the value across
		// its mark. Going from 520 to 480 of 1000 hp moves from 52 to 48 and plays Base_Under50
		// once.
		int percentage = (int)(this.hp / this.InitialHp * 100f);
		int oldPercentage = (int)(oldHp / this.InitialHp * 100f);
		this.playAlertSound(percentage);
		this.CheckPercentageAndPlaySound(percentage, oldPercentage, 10, SoundTrack.Base_Under10);
		this.CheckPercentageAndPlaySound(percentage, oldPercentage, 25, SoundTrack.Base_Under25);
		this.CheckPercentageAndPlaySound(percentage, oldPercentage, 50, SoundTrack.Base_Under50);
		if (this.hp > 0f)
		{
			this.ShowHpBar();
		}
		this.DeathCheck();
	}

	private void CheckPercentageAndPlaySound(int percentage, int oldPercentage, int targetPercentage, SoundTrack soundToPlay)
	{
		if (oldPercentage > targetPercentage && percentage <= targetPercentage)
		{
			SoundManager.instance.speech.Play(soundToPlay);
		}
	}

	public void StartHealing()
	{
		this.doHeal = true;
		this.HealTimer = Time.time;
		SoundManager.instance.fx.Play(SoundTrack.gate_restore);
	}

	public void EndHealing()
	{
		this.doHeal = false;
		SoundManager.instance.fx.Stop(SoundTrack.gate_restore);
	}

	private void SetActiveStage(int index)
	{
		if (this.curStage == index)
		{
			return;
		}
		// Stops the previous stage's animation before switching.
		if (index > 0 && this.stages[index - 1].animation != null && this.stages[index - 1].animation.isPlaying)
		{
			this.stages[index - 1].animation.Stop();
		}
		for (int i = 0; i < this.stages.Length; i++)
		{
			this.stages[i].SetActiveRecursively(false);
		}
		this.stages[index].SetActiveRecursively(true);
		this.curStage = index;
		// The destroyed stage moves under Map.TransformDoodads, so it no longer belongs to the
		// gate's transform once the gate returns to the pool.
		if (index == 3)
		{
			this.stages[index].transform.parent = Map.TransformDoodads;
		}
		if (this.stages[index].animation != null)
		{
			this.stages[index].animation.Play();
		}
	}

	protected override void DeathCheck()
	{
		// Uses rounded hp, so 0.4 already counts as destroyed.
		if (Mathf.Round(this.hp) <= 0f)
		{
			if (this.curStage < 3)
			{
				this.SetActiveStage(3);
			}
			GamePlay.IsGateDestroyed = true;
			if (EventManager.OnGateDestroyed != null)
			{
				EventManager.OnGateDestroyed();
			}
			SoundManager.instance.fx.Play(SoundTrack.gate_demolition);
			this.ReturnToPool();
			return;
		}
		// Stages only move forward here, so healing back above a threshold keeps the damaged look
		// until ResetHP or the next wake-up. With 1000 hp, 600 shows stage 1 and 300 shows stage
		// 2.
		if (this.hp < this.InitialHp * 0.33f)
		{
			if (this.curStage < 2)
			{
				this.SetActiveStage(2);
			}
			return;
		}
		if (this.hp < this.InitialHp * 0.66f && this.curStage < 1)
		{
			this.SetActiveStage(1);
		}
	}

	private void playAlertSound(int percentage)
	{
		if (Time.realtimeSinceStartup - this.alertSoundTimestamp > alertSoundInterval)
		{
			SoundManager.instance.fx.Play(SoundTrack.gate_attacked);
			this.alertSoundTimestamp = Time.realtimeSinceStartup;
		}
		if (this._currentDamageSpeechAlertTimer >= this._damageSpeechAlertDelay)
		{
			// The modulo keeps any excess instead of restarting from zero. At 66 % or more the
			// under-attack line plays, from 33 to 65 the other attack line, and below 33 the
			// heavy-damage line.
			this._currentDamageSpeechAlertTimer %= this._damageSpeechAlertDelay;
			if (percentage >= 66)
			{
				SoundManager.instance.speech.Play(SoundTrack.Base_UnderAttack);
				return;
			}
			if (percentage >= 33)
			{
				SoundManager.instance.speech.Play(SoundTrack.Base_UnderOtherAttack);
				return;
			}
			SoundManager.instance.speech.Play(SoundTrack.Base_TakingHeavyDamage);
		}
	}

	/// <summary>
	/// Both cell members return the gate's own cell, and the remaining members return fixed values
	/// for a unit that stays in place.
	/// </summary>
	public Cell NextCell
	{
		get
		{
			return this.myCell;
		}
	}

	public Cell CurrentCell
	{
		get
		{
			return this.myCell;
		}
	}

	public UnitBehave Behaviour
	{
		get
		{
			return UnitBehave.Idle;
		}
	}

	public float CurrentSpeed
	{
		get
		{
			return 0f;
		}
	}

	public int UnitTypeID
	{
		get
		{
			return 0;
		}
	}

	public float CurrentWaveMapValue
	{
		get
		{
			return 0f;
		}
	}
}
