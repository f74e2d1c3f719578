using System;

/// <summary>
/// A button whose action raises Trigger, so the code that made it decides what it does.
/// </summary>
public class TriggerButton : ButtonBase
{
    public event EventHandler Trigger;

    protected override void Action()
    {
        EventHandler handler = Trigger;
        if (handler != null)
        {
            handler(this, EventArgs.Empty);
        }
    }
}
