/*
 * After base initialisation, passes every onSkillPointsChange event to the inherited SetNumber.
 */
using UnityEngine;

public  class MenuSkillsCounter:CounterController
{
    
	#region implemented abstract members of MenuController

	public override void Init_DontCallMeManually ()
    {
		base.Init_DontCallMeManually ();
		
        EventManager.onSkillPointsChange+= SetNumber;
	}

    
    #endregion
    
}
