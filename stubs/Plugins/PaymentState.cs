// Stand-in for PaymentState of the Android monetization SDK (the Java plug-in wrapped by
// MonetizationPlugin/MonetizationListener). Its names arrive as text in the plug-in's purchase
// messages and are read back with Enum.Parse, so the spelling matters.
/// <summary>
/// State of one payment as the plug-in reports it. Succeed, Restored and Purchased mean the
/// product is paid for; Failed (the zero value) means it is not.
/// </summary>
public enum PaymentState
{
    Failed,
    Succeed,
    Restored,
    Purchased
}
