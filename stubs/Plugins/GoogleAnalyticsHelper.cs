// Stand-in for GoogleAnalyticsHelper of the Google Analytics helper plug-in: it prints what it is
// sent and sends nothing.
using UnityEngine;

public class GoogleAnalyticsHelper
{
    private static readonly GoogleAnalyticsHelper _instance = new GoogleAnalyticsHelper();

    public static GoogleAnalyticsHelper Instance
    {
        get { return _instance; }
    }

    public void Settings(string accountId, string domain)
    {
        Debug.Log("GoogleAnalyticsHelper.Settings: " + accountId + ", " + domain);
    }
}
