/*
 * A hold-to-read button on a skill tile. Pressing blinks the tile and shows its description, and
 * release or cancel hides it; the tap action does nothing.
 */
using UnityEngine;

public class ShowDescr : ButtonBase
{
    public SkillBlock parentSkillBlock;
	
	#region implemented abstract members of ButtonBase
	
	public override void WakeUp_DontCallMeManually ()
	{
		base.WakeUp_DontCallMeManually();
        // The parent tile is looked up after the base wake-up and replaces any value set in the
        // inspector.
        parentSkillBlock = myTransform.parent.GetComponent<SkillBlock>();
    }

	
	protected override void Pressed ()
	{    
        parentSkillBlock.Blink();
        parentSkillBlock.ShowDescription();
	}
	
	protected override void Action ()
    {
    }
	
	protected override void Canceled ()
    {
        parentSkillBlock.HideDescription();
    }
	
	protected override void Released ()
	{
        parentSkillBlock.HideDescription();
	}
	
	#endregion
}
