/*
 * An immutable purchase result passed to PurchaseReceived subscribers, holding the payment method,
 * state code, transaction id and meta info. It is set only through the constructor.
 */
using System;

public class PurchaseEventArgs : EventArgs
{
    public PaymentMethod PaymentMethod { get; private set; }
    public PaymentState Code { get; private set; }
    public string TransactionId { get; private set; }
    public string MetaInfo { get; private set; }

    public PurchaseEventArgs(PaymentMethod paymentMethod, PaymentState code, string transactionId, string metaInfo)
        : base()
    {
        this.PaymentMethod = paymentMethod;
        Code = code;
        TransactionId = transactionId;
        MetaInfo = metaInfo;
    }

    /// <summary>
    /// The parameterless form leaves both enums at their zero value and both strings null.
    /// </summary>
    public PurchaseEventArgs()
        : base()
    {
    }

    public override string ToString()
    {
        return string.Format("PaymentMethod: {0}, Code: {1}, TransactionId: {2}, MetaInfo: {3}", PaymentMethod, Code, TransactionId, MetaInfo);
    }
}
