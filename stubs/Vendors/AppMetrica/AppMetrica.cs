// Stand-in for Yandex AppMetrica's Unity plugin (no statistics service here): AppMetrica.Instance records and prints every reported event.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The plugin's activation settings; the game only names the type (ConfigUpdateHandler).
public struct YandexAppMetricaConfig
{
}

public interface IYandexAppMetrica
{
    void ReportEvent(string message);
    void ReportEvent(string message, IDictionary<string, object> parameters);
}

public class AppMetrica
{
    // One reported event (stand-in only, for tests): its name and parameters (null without).
    public sealed class ReportedEvent
    {
        public string Name;
        public Dictionary<string, object> Parameters;
        public override string ToString() => Parameters == null ? Name : Name + " " + string.Join(", ", Parameters.Select(p => p.Key + "=" + p.Value));
    }

    // Every event reported since the start (or the last EngineLoop.Reset); stand-in only.
    public static readonly List<ReportedEvent> ReportedEvents = new List<ReportedEvent>();

    private static IYandexAppMetrica _instance;

    static AppMetrica()
    {
        EngineLoop.Resetting += () => ReportedEvents.Clear();
    }

    public static IYandexAppMetrica Instance => _instance ?? (_instance = new Recorder());

    private sealed class Recorder : IYandexAppMetrica
    {
        public void ReportEvent(string message) => Record(message, null);

        public void ReportEvent(string message, IDictionary<string, object> parameters)
            => Record(message, parameters == null ? null : new Dictionary<string, object>(parameters));

        private static void Record(string name, Dictionary<string, object> parameters)
        {
            var e = new ReportedEvent { Name = name, Parameters = parameters };
            ReportedEvents.Add(e);
            Debug.Log("AppMetrica event: " + e);
        }
    }
}
