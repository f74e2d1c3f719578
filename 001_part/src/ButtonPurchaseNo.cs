/// <summary>
/// Button whose Action override does nothing when it is triggered.
/// </summary>
public class ButtonPurchaseNo : ButtonBase
{
    protected override void Action()
    {
    }
}
