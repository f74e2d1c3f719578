/*
 * Pushes the configured friendly status and flags into the parent container at creation and again
 * on every wake-up. Because flags are only ORed in, repeating SetFlags leaves the mask unchanged.
 */
using UnityEngine;

public class ContainerFlagsSetter : ContainerComponent
{

    public ContainerFlags[] Flags;
    public FriendlyStatuses FriendStatus = FriendlyStatuses.Player;

    public override void Init_DontCallMeManually()
    {
        parentContainer.FriendlyStatus = FriendStatus;
        SetFlags();
    }

    public override void WakeUp_DontCallMeManually()
    {
        parentContainer.FriendlyStatus = FriendStatus;
        SetFlags();
    }
    public override void Hibernate_DontCallMeManually()
    {
    }

    private void SetFlags()
    {
        for (int i = 0; i < Flags.Length; i++)
        {
            parentContainer.SetFlag(Flags[i]);
        }
    }


}
