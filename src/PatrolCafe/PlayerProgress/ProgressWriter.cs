/*
 * Stores a progress part as JSON under the key of its runtime type, then clears its IsChanged
 * flag.
 */
using UnityEngine;

namespace PatrolCafe.PlayerProgress
{
    public static class ProgressWriter
    {
        public static void Save(this IProgressPart saveObject)
        {
            string key = ProgressKeys.GetKey(saveObject.GetType());
            string progressToWrite = JsonUtility.ToJson(saveObject);

            ZPlayerPrefs.SetString(key, progressToWrite);
            saveObject.ResetIsChanged();
        }
    }
}
