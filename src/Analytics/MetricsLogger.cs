namespace Analytics
{
    using System.Collections.Generic;
    using Harpoon.Metrics;
    using UnityEngine;

    /// <summary>
    /// Metrics provider that writes every event and user info to the log.
    /// </summary>
    public class MetricsLogger : MonoSingleton<MetricsLogger>, IMetricsProvider
    {
        public void Initialize()
        {
            Debug.Log("Metrics: logging provider started");
        }

        public void DeInitialize()
        {
            Debug.Log("Metrics: logging provider stopped");
        }

        public void LogEvent(MetricsEventArgs e)
        {
            string text = "Metrics event " + e.identifier + ":";
            foreach (KeyValuePair<string, string> parameter in e.parameters)
            {
                text += " " + parameter.Key + "=" + parameter.Value;
            }
            Debug.Log(text);
        }

        public void LogUserInfo(UserInfoEventArgs e)
        {
            Debug.Log("Metrics user " + e.id + ": age " + e.age + ", gender " + e.gender);
        }
    }
}
