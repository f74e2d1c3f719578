using System.Collections.Generic;

/// <summary>
/// Game analytics: events go to Flurry.
/// </summary>
public static class GlobalStats
{
    /// <summary>
    /// Logs the event under its name. The strings are parameter name and value pairs, e.g.
    /// ("level", "1-2", "stars", "3").
    /// </summary>
    public static void Log(FlurryEvents flurryEvent, params string[] parameters)
    {
        if (parameters.Length == 0)
        {
            FlurryBinding.logEvent(flurryEvent.ToString(), false);
            return;
        }

        var parameterTable = new Dictionary<string, string>();
        for (int i = 0; i + 1 < parameters.Length; i += 2)
        {
            parameterTable[parameters[i]] = parameters[i + 1];
        }
        FlurryBinding.logEventWithParameters(flurryEvent.ToString(), parameterTable, false);
    }
}
