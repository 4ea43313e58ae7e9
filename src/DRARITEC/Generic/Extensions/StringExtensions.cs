/*
 * Extension methods that test strings for emptiness, treating null and the empty string alike;
 * IsNotEmpty is the exact negation.
 */
namespace DRARITEC.Generic.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Null counts as empty.
        /// </summary>
        public static bool IsEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static bool IsNotEmpty(this string value)
        {
            return !string.IsNullOrEmpty(value);
        }
    }
}
