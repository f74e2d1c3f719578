using UnityEngine;

/// <summary>
/// A two-state (up/down) button: each action toggles it, calling PressedDown when it goes down
/// and PressedUp when it goes up. SetUpState and SetDownState change the state without calling
/// them.
/// </summary>
public abstract class ButtonTriggerBase : ButtonBase
{
    protected override void Action()
    {
        if (State == ButtonState.Down)
        {
            SetUpState();
            PressedUp();
        }
        else
        {
            SetDownState();
            PressedDown();
        }
    }

    /// <summary>
    /// The button has been toggled up.
    /// </summary>
    protected abstract void PressedUp();

    /// <summary>
    /// The button has been toggled down.
    /// </summary>
    protected abstract void PressedDown();

    public void SetUpState()
    {
        State = ButtonState.Up;
    }

    public void SetDownState()
    {
        State = ButtonState.Down;
    }
}
