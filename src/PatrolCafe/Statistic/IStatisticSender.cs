/*
 * Sends a statistic event by message, optionally with a dictionary of named parameters.
 */
using System.Collections.Generic;

namespace PatrolCafe.Statistic
{
    public interface IStatisticSender  
    {
        void SendEvent(string message);
        void SendEvent(string message, Dictionary<string, object> parametres);
    }
}
