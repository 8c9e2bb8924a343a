// Stand-in for the ad service (UnityEngine.Advertisements): there is no ad network here, so no
// placement is ready until the host marks it ready.
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static readonly HashSet<string> ready = new ();
        public static bool IsReady (string placementId) => ready.Contains (placementId);
    }
}
