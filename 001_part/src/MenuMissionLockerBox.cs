/*
 * Shows the lock panel of a mission card. It anchors its layout bottom-left, takes an optional
 * extra-text child from the pool on init and parents it here, places that child at a fixed offset
 * after each wake-up, and disables it on hibernate. MenuMissionDetails sets IsLocked and passes
 * the required star count.
 */
using System.Collections;
using UnityEngine;

public class MenuMissionLockerBox : MenuBase
{
    public GameObject AdditionalText;
    public bool IsLocked;
    private Container _additionalText;
    private Vector3 _additionalTextPosition = new Vector3(-87, -44, 0);

    public override void Init_DontCallMeManually()
    {
        // Set before the base init so that the base initialization already uses the bottom-left
        // origin.
        AxisOrigin = Axis.BottomLeft;
        base.Init_DontCallMeManually();

        if (AdditionalText != null)
        {
            _additionalText = ObjectPool.Get(AdditionalText);
            _additionalText.myTransform.parent = myTransform;
        }
    }

    public override void Hibernate_DontCallMeManually()
    {
        HibernateContainer(_additionalText);
        base.Hibernate_DontCallMeManually();
    }

    protected override void PostWakeUp()
    {
        // Moves the panel to the world origin before the extra text is placed at its offset.
        myTransform.position = Vector3.zero;
        WakeUpContainer(_additionalText, _additionalTextPosition);
    }
    
    public void SetStarsCount(int count)
    {
        
    }
    
    public override void Command(Hashtable args)
    {
        
    }

    private void WakeUpContainer(Container container, Vector3 position)
    {
        if(container != null)
            container.WakeUp(position);
    }
    
    private void HibernateContainer(Container container)
    {
        if(container != null)
            container.Disable();
    }
    
    public void SetLockerBoxInfo(int starsNeeded)
    {
        
    }
}
