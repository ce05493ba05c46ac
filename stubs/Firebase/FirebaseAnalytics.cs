// Stand-in for Firebase's Firebase.Analytics.FirebaseAnalytics and Parameter: each call is written to the log.
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void SetUserProperty(string name, string property)
        {
            Debug.Log("Analytics user property " + name + " = " + property);
        }

        /// <summary>
        /// Names are not checked, unlike Firebase, which rejects invalid event names.
        /// </summary>
        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Debug.Log("Analytics event " + name + string.Concat(parameters.Select(p => " " + p.name + "=" + p.value)));
        }
    }

    public class Parameter
    {
        internal string name;
        internal object value;

        public Parameter(string parameterName, string parameterValue)
        {
            name = parameterName;
            value = parameterValue;
        }

        public Parameter(string parameterName, long parameterValue)
        {
            name = parameterName;
            value = parameterValue;
        }
    }
}
