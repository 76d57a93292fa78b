// Stand-in for the Firebase Analytics plugin (Firebase.Analytics.FirebaseAnalytics): nothing is
// sent anywhere; each call writes one line to standard output.
using System;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name)
        {
            Console.WriteLine("[FirebaseAnalytics] LogEvent " + name);
        }

        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
            Console.WriteLine("[FirebaseAnalytics] SetAnalyticsCollectionEnabled " + enabled);
        }
    }
}
