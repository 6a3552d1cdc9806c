namespace Harpoon.Metrics {

    public delegate void SendMetricsEventHandler(MetricsEventArgs e);
    public delegate void SendUserInfoEventHandler(UserInfoEventArgs e);

    /// <summary>
    /// Receives the events and user info that Service hands on, once registered with it.
    /// </summary>
    public interface IMetricsProvider {
        void Initialize();
        void DeInitialize();
        void LogEvent(MetricsEventArgs e);
        void LogUserInfo(UserInfoEventArgs e);
    }
}
