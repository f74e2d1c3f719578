/// <summary>
/// Restores the gate: spends one of the player's gate restorations (OnRestoreGate puts the gate
/// back), or offers to buy more when none are left.
/// </summary>
public class ButtonRestoreGate : ButtonBase
{
    /// <summary>
    /// Gate restorations done in this save slot (saved by GamePlay).
    /// </summary>
    public static int SucceededGateRestorationCounter;

    protected override void Action()
    {
        if (GamePlay.GateRestorationCount <= 0)
        {
            PurchaseManager.PurchaseGateRestoration();
            return;
        }
        GamePlay.GateRestorationCount--;
        if (EventManager.OnRestoreGate != null)
        {
            EventManager.OnRestoreGate();
        }
        if (EventManager.GateRestoreCountUpdated != null)
        {
            EventManager.GateRestoreCountUpdated();
        }
    }
}
