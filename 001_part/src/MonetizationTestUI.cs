/*
 * A debug panel of IMGUI buttons, each of which calls one MonetizationPlugin operation with fixed
 * test arguments and logs the result. The tariff lookups store an amount and currency that the SMS
 * payment button then reuses, so one of them should be pressed first. Purchase results reported
 * through MonetizationListener's static events are added to the same log. The log is written to
 * the Unity console and shown, newest message first, in a label below the buttons.
 */
using UnityEngine;

public class MonetizationTestUI : MonoBehaviour
{
    /// <summary>
    /// Written only when a tariff lookup returns a non-empty result and read by the SmsPay button,
    /// so before any successful lookup SmsPay gets 0 and the initial currency value.
    /// </summary>
    int     tariffAmount;
    string  tariffCurrency = string.Empty;
    /// <summary>
    /// The field is static, so every instance shares one log and it keeps its text across disable
    /// and enable.
    /// </summary>
    static string debugLog = string.Empty;
    
    public void OnEnable()
    {
        // These are static events, so each handler must be removed in OnDisable or a disabled or
        // destroyed component would still be called.
        MonetizationListener.LogReceived += MonetizationListener_LogReceived;
        MonetizationListener.PurchaseReceived += MonetizationListener_PurchaseReceived;
    }

    public void OnDisable()
    {
        MonetizationListener.LogReceived -= MonetizationListener_LogReceived;
        MonetizationListener.PurchaseReceived -= MonetizationListener_PurchaseReceived;
    }

    void MonetizationListener_PurchaseReceived(object sender, PurchaseEventArgs e)
    {
        // Every reported purchase adds one log line with its transaction id and code.
        AppendDebug(string.Format("Id: {0}  -  Code: {1}", e.TransactionId, e.Code));
    }

    void MonetizationListener_LogReceived(object sender, LogEventArgs e)
    {
    }

    static void AppendDebug(string msg)
    {
        Debug.Log(msg);
        // Each message is put in front of the older text, so the label shows the newest message
        // first.
        debugLog = msg + "\n" + debugLog;
    }

    /// <summary>
    /// Unity can call this several times per frame, but each GUILayout.Button returns true only on
    /// the pass that handles its click, so each block runs once per press. The buttons stack
    /// vertically in this order, with the log label last.
    /// </summary>
    protected virtual void OnGUI()
    {
        if (GUILayout.Button("1a. FindNearestTariff", GUILayout.Height(32)))
        {
            Debug.Log("________________________________________");
            // The using block disposes the tariff when the block ends, so its amount and currency
            // are copied into fields while it is still open.
            using (var tariff = MonetizationPlugin.FindNearestTariff("USD", 1))
            {
                if (tariff.IsEmpty)
                {
                    // An empty result logs this line and leaves the previously stored tariff
                    // unchanged.
                    AppendDebug(string.Format("FindNearestTariff result: Empty"));
                }
                else
                {
                    AppendDebug(string.Format("FindNearestTariff result: {0}, {1}, {2}", tariff.GetAmount(), tariff.GetCurrency(), tariff.GetServiceNumber()));
                    tariffAmount = tariff.GetAmount();
                    tariffCurrency = tariff.GetCurrency();
                }
            }
        }

        if (GUILayout.Button("1b. FindNearestTariffWithRate", GUILayout.Height(32)))
        {
            Debug.Log("________________________________________");
            // Handled the same way as 1a, with the extra arguments passed straight through.
            using (var tariff = MonetizationPlugin.FindNearestTariffWithRate("USD", 1, 1, 30))
            {
                if (tariff.IsEmpty)
                {
                    AppendDebug(string.Format("FindNearestTariff result: Empty"));
                }
                else
                {
                    AppendDebug(string.Format("FindNearestTariff result: {0}, {1}, {2}", tariff.GetAmount(), tariff.GetCurrency(), tariff.GetServiceNumber()));
                    tariffAmount = tariff.GetAmount();
                    tariffCurrency = tariff.GetCurrency();
                }
            }
        }

        if (GUILayout.Button("1c. SmsPay", GUILayout.Height(32)))
        {
            Debug.Log("________________________________________");
            // Uses whatever 1a or 1b last stored, and the result is prepended to the log as text.
            AppendDebug("SmsPay result: " + MonetizationPlugin.SmsPay(tariffCurrency, tariffAmount, "xxx"));
        }

        if (GUILayout.Button("2a. GoogleAppInPay", GUILayout.Height(32)))
        {
            Debug.Log("________________________________________");
            AppendDebug("GoogleAppInPay result: " + MonetizationPlugin.GoogleAppInPay("android.test.purchased", "xxx"));
        }

        if (GUILayout.Button("3a. PayPalPay", GUILayout.Height(32)))
        {
            Debug.Log("________________________________________");
            AppendDebug("PayPalPay result: " + MonetizationPlugin.PayPalPay(1, "USD", "xxx", "App Name", "Good name"));
        }

        if (GUILayout.Button("[CheckTransaction]", GUILayout.Height(32)))
        {
            Debug.Log("________________________________________");
            AppendDebug("CheckTransaction result: " + MonetizationPlugin.CheckTransaction("ID12"));
        }

        if (GUILayout.Button("[CheckTransactionByMetaInfo]", GUILayout.Height(32)))
        {
            Debug.Log("________________________________________");
            AppendDebug("CheckTransactionByMetaInfo result: " + MonetizationPlugin.CheckTransactionByMetaInfo("xxx"));
        }

        if (GUILayout.Button("[CheckTransactionLocallyByMetaInfo]", GUILayout.Height(32)))
        {
            Debug.Log("________________________________________");
            AppendDebug("CheckTransactionLocallyByMetaInfo result: " + MonetizationPlugin.CheckTransactionLocallyByMetaInfo("xxx"));
        }

        if (GUILayout.Button("[GetAvailablePaymentMethods]", GUILayout.Height(32)))
        {
            Debug.Log("________________________________________");
            PaymentMethod[] methods = MonetizationPlugin.GetAvailablePaymentMethods();
            // Logs one line per method, so an empty array logs only the separator.
            foreach (PaymentMethod method in methods)
            {
                AppendDebug("GetAvailablePaymentMethods result: " + method);
            }
        }

        GUILayout.Label(debugLog);
    }
}
