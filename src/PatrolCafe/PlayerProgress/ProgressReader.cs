/*
 * Loads a progress object by its type's key: an empty or missing stored string yields new T(),
 * otherwise the stored JSON is deserialized into the type and cast to T.
 */
using System;
using UnityEngine;

namespace PatrolCafe.PlayerProgress
{
    public static class ProgressReader
    {
        public static T ReadProgress<T>() where T : new()
        {
            Type progressType = typeof(T);
            string key = ProgressKeys.GetKey(progressType);
            string progress = ZPlayerPrefs.GetString(key);

            if (string.IsNullOrEmpty(progress))
            {
                return new T();
            }

            object objProgress = JsonUtility.FromJson(progress, progressType);
            return (T)objProgress;
        }
    }
}
