/*
 * Sends each statistics event to every registered sender, building a parameter dictionary from
 * strings when the caller passes strings.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PatrolCafe.Statistic
{
    public class AppStatistic
    {
        private readonly List<IStatisticSender> _senders;

        public AppStatistic(List<IStatisticSender> senders)
        {
            _senders = senders;
        }

        public void SendEvent(string message)
        {
            foreach (var sender in _senders)
            {
                sender.SendEvent(message);
            }
        }

        public void SendEvent(string message, string parametre0, params string[] parametres)
        {
            // With no extra strings, the parameter maps parametre0 to "1"; otherwise the strings
            // become a nested chain under parametre0.
            var dictionaries = parametres.Any()
                ? GetDictionary(parametre0, parametres)
                : new Dictionary<string, object> {[parametre0] = "1"};

            // The same dictionary instance goes to every sender.
            foreach (var sender in _senders)
            {
                sender.SendEvent(message, dictionaries);
            }
        }

        public void SendEvent(string message, Dictionary<string, object> parameters)
        {
            foreach (var sender in _senders)
            {
                sender.SendEvent(message, parameters);
            }
        }

        private Dictionary<string, object> GetDictionary(string key, string[] values)
        {
            // Nests from the last string inward: key "a" with values b, c, d yields {a: {b: {c:
            // d}}}, and a single value x yields {a: x}.
            object value = values.Last();
            for (var i = values.Length - 2; i >= 0; i--)
            {
                value = new Dictionary<string, object> {[values[i]] = value};
            }

            Debug.LogFormat("Отправка статистики - stat value {0}, stat obj {1}", key, value.ToString());
            return new Dictionary<string, object> {[key] = value};
        }
    }
}
