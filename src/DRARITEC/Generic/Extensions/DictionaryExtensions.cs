using System.Collections.Generic;

namespace DRARITEC.Generic.Extensions
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Sets the value of key, adding the key when it is missing and overwriting it otherwise.
        /// </summary>
        public static void ModifyOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            dictionary[key] = value;
        }
    }
}
