/*
 * Statistic sender that reports each event, with or without a parameter dictionary, to the global
 * AppMetrica instance.
 */
using System.Collections.Generic;

namespace PatrolCafe.Statistic.AppMetrica
{
    public class YandexMetricaSender : IStatisticSender
    {
        public void SendEvent(string message)
        {
            global::AppMetrica.Instance.ReportEvent(message);
        }

        public void SendEvent(string message, Dictionary<string, object> parametres)
        {
            global::AppMetrica.Instance.ReportEvent(message, parametres);
        }
    }
}
