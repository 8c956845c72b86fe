// Stand-in for Firebase Analytics (Firebase.Analytics): prints each event it is given.
using System;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name)
        {
            Console.WriteLine("[analytics] " + name);
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            Console.WriteLine("[analytics] " + name + " " + parameterName + "=" + parameterValue);
        }
    }
}
