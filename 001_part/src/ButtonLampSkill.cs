/*
 * A button that flips between its up and down states on each Press call; its action and press
 * hooks are empty, so pressing only changes the state.
 */
using System.Xml.Serialization;
using UnityEngine;

public class ButtonLampSkill : ButtonTriggerBase {

    public int Index;

    public override void WakeUp_DontCallMeManually() {
        base.WakeUp_DontCallMeManually();
    }

    protected override void Action() {
    }

    protected override void PressedUp() {
    }

    protected override void PressedDown() {
    }

    public void Press() {
        if (State == ButtonState.Down) {
            SetUpState();
        } else {
            SetDownState();
        }
    }

    private void WakeUpTextBoxCurrentSoundValue() {

    }
}
