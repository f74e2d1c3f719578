/*
 * Gets an LED image ready to blink. On wake it finds the ImageObjectAnimated on the same object,
 * shows the frame picked by the numeric value of the LED state, and exposes that image's Blinker.
 */
using UnityEngine;


public class BlinkingLed : ContainerComponent {
    private ImageObjectAnimated _blinkTarget = null;
    [SerializeField] private MenuTowerButtonLedStates _blinkingLedState = MenuTowerButtonLedStates.BlueActive;

    public Blinker Blinker {
        get;
        private set;
    }

    public override void Init_DontCallMeManually() {
        
    }

    public override void Hibernate_DontCallMeManually() {
                
    }

    public override void WakeUp_DontCallMeManually() {
        _blinkTarget = gameObject.GetComponent<ImageObjectAnimated>();
        _blinkTarget.SetFrame((int)this._blinkingLedState);
        // Alpha 0 keeps the LED invisible from the start. Blinker stays null until this method has
        // run.
        _blinkTarget.SetAlpha(0f);
        this.Blinker = _blinkTarget.Blinker;
    }
}
