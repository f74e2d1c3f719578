/*
 * Decodes a message of four Base64 fields separated by semicolons into purchase event data. Each
 * field is decoded to ASCII text before use.
 */
using System.Text;

public static class Base64Converter
{
    public static string Decode(string input)
    {
        var bytes = System.Convert.FromBase64String(input);
        return Encoding.ASCII.GetString(bytes);
    }

    public static PurchaseEventArgs GetPurchaseEventArgsFromString(string input)
    {
        // Needs at least four fields: fewer throw an IndexOutOfRangeException, and extra fields
        // are ignored.
        var results = input.Split(';');
        results[0] = Decode(results[0]);
        results[1] = Decode(results[1]);
        results[2] = Decode(results[2]);
        results[3] = Decode(results[3]);

        // Enum.Parse throws on any decoded name that matches no member. Fields three and four
        // become the transaction id and the meta info.
        var paymentMethod = (PaymentMethod)System.Enum.Parse(typeof(PaymentMethod), results[0]);
        var code = (PaymentState)System.Enum.Parse(typeof(PaymentState), results[1]);
        return new PurchaseEventArgs(paymentMethod, code, results[2], results[3]);
    }
}
