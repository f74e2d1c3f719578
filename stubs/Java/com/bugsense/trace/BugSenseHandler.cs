// Stands in for the BugSense crash reporter (com.bugsense.trace.BugSenseHandler). No reports are
// sent; setup only prints what it was given.
using UnityEngine;

namespace com.bugsense.trace
{
    public class BugSenseHandler
    {
        public static bool setup(object context, string apiKey)
        {
            Debug.Log(string.Format("BugSense setup: context {0}, api key {1}", context, apiKey));
            return true;
        }
    }
}
