/*
 * Fans analytics out to registered metrics providers. LogEvent and LogUserInfo wrap their
 * arguments in event args and raise static events. Each provider's own LogEvent and LogUserInfo
 * are subscribed to those events when the provider is added. Initialize must run before
 * RegisterProviderAndInit, which otherwise does nothing, and DeInitialize unsubscribes and shuts
 * down either one provider or all of them.
 */
namespace Harpoon.Metrics {
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class MetricsEventArgs : EventArgs {
        public MetricsEventArgs(string id, Dictionary<string,string> paramDict) {
            identifier = id;
            parameters = paramDict;
        }

        public string identifier { get; private set; }
        public Dictionary<string, string> parameters { get; private set; }
    }

    public class UserInfoEventArgs : EventArgs {
        public UserInfoEventArgs(string userId, int userAge, string userGender) {
            id = userId;
            age = userAge;
            gender = userGender;
        }

        public string id { get; private set; }
        public int age { get; private set; }
        public string gender{ get; private set; }
    }

    public static class Service {
        private static bool initialized = false;
        private static List<IMetricsProvider> providers = null;
        
        /// <summary>
        /// Starts with a fresh, empty provider list; a second call keeps the existing list and only
        /// warns in debug builds.
        /// </summary>
        public static void Initialize() {
            if (!initialized) {
                providers = new List<IMetricsProvider>();
                foreach (IMetricsProvider provider in providers) {
                    provider.Initialize();
                    SendMetricsEvent += provider.LogEvent;
                    SendUserInfoEvent += provider.LogUserInfo;
                }
                initialized = true;
            } else {
                if (Debug.isDebugBuild) {
                    Debug.LogWarning("Metrics service already initialized!");
                }
            }
        }

        public static void RegisterProviderAndInit(IMetricsProvider provider) {
            if (initialized) {
                // A provider already in the list is ignored, so its handlers are never subscribed
                // twice.
                if (!providers.Contains(provider)) {
                    providers.Add(provider);
                    provider.Initialize();
                    SendMetricsEvent += provider.LogEvent;
                    SendUserInfoEvent += provider.LogUserInfo;
                }
            }
        }

        public static void DeInitialize(IMetricsProvider provider) {
            // Providers not in the list are ignored; handlers are removed before the provider is
            // shut down, so it receives no further events.
            if (providers.Contains(provider)) {
                SendMetricsEvent -= provider.LogEvent;
                SendUserInfoEvent -= provider.LogUserInfo;
                provider.DeInitialize();
                providers.Remove(provider);
            }
        }

        /// <summary>
        /// Clearing the flag lets a later Initialize build a new list; events raised in between
        /// reach no handler.
        /// </summary>
        public static void DeInitialize() {
            foreach (IMetricsProvider provider in providers) {
                SendMetricsEvent -= provider.LogEvent;
                SendUserInfoEvent -= provider.LogUserInfo;
                provider.DeInitialize();
            }
            providers.Clear();
            initialized = false;
        }

        public static event SendMetricsEventHandler SendMetricsEvent;
        public static void LogEvent(string identifier, Dictionary<string,string> parameters) {
            // With no provider subscribed the event is null, so the call is skipped and nothing is
            // logged.
            if (SendMetricsEvent != null) {
                SendMetricsEvent(new MetricsEventArgs(identifier, parameters));
            }
        }
        public static event SendUserInfoEventHandler SendUserInfoEvent;
        public static void LogUserInfo(string id, int age, string gender) {
            if (SendUserInfoEvent != null) {
                SendUserInfoEvent(new UserInfoEventArgs(id, age, gender));
            }
        }
    }
}
