/*
 * An up or down button on a skill tile. Pressing it changes the parent SkillBlock's level and
 * raises skillLevelChanged. Releasing any such button raises ChangeSkillLevelButtonPressed, and
 * every awake skill button handles that event by locking or unlocking itself against the new
 * state.
 */
using UnityEngine;

public class ButtonSkills: ButtonBase
{
    public  ButtonSkillType buttonSkillType;

    SkillBlock skillBlock;
   
    public override void WakeUp_DontCallMeManually ()
    { 
        skillBlock = myTransform.parent.gameObject.GetComponent<SkillBlock>();
        
        base.WakeUp_DontCallMeManually();

        EventManager.ChangeSkillLevelButtonPressed+= CheckButton;
    }

    public override void Hibernate_DontCallMeManually ()
    {
        // The event is static, so unsubscribing here keeps a hibernated pooled button from still
        // being locked and unlocked by other buttons.
        EventManager.ChangeSkillLevelButtonPressed-=CheckButton;
        base.Hibernate_DontCallMeManually ();
    }
	
    protected override void Released()
    {
        base.Released();
        if(EventManager.ChangeSkillLevelButtonPressed!=null)
            EventManager.ChangeSkillLevelButtonPressed();
  
    }
	
    protected override void Action ()
    {
        skillBlock.Blink();
        skillBlock.ChangeSkill(buttonSkillType);
        if(EventManager.skillLevelChanged!=null)
            EventManager.skillLevelChanged();
    }    
    
    void CheckButton()
    {
        ChangeSkill change = (buttonSkillType == ButtonSkillType.Up)? ChangeSkill.Up : ChangeSkill.Down;
        
        // Locked when the skill manager forbids this change, or, for Up, when less than one skill
        // point is left; otherwise enabled.
        if((!GamePlay.SkillManager.IsAllowed(skillBlock.GetSkill(), change)) || 
            ((buttonSkillType == ButtonSkillType.Up) && (!GamePlay.SkillManager.HasSkillPoints(1))))
            State = ButtonState.Locked;
        else
            State = ButtonState.Up;
    }
}
