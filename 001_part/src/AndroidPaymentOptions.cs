/// <summary>
/// How purchases are made on Android (Const.AndroidPaymentOptions).
/// </summary>
public enum AndroidPaymentOptions
{
    GooglePlay,
    SMS,
    AmazonPremium,
    AmazonSMS
}
