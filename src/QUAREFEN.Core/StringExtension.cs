namespace QUAREFEN.Core
{
    using System;

    /// <summary>
    /// Removes a whole prefix or suffix from a string, not a set of characters.
    /// </summary>
    public static class StringExtension
    {
        /// <summary>
        /// Removes the value once from the start and once from the end.
        /// </summary>
        public static string Trim(this string text, string value)
        {
            return text.TrimStart(value).TrimEnd(value);
        }

        /// <summary>
        /// Removes the value when the text starts with it (ordinal comparison).
        /// </summary>
        public static string TrimStart(this string text, string value)
        {
            if (string.IsNullOrEmpty(value) || !text.StartsWith(value, StringComparison.Ordinal))
            {
                return text;
            }

            return text.Substring(value.Length);
        }

        /// <summary>
        /// Removes the value when the text ends with it (ordinal comparison).
        /// </summary>
        public static string TrimEnd(this string text, string value)
        {
            if (string.IsNullOrEmpty(value) || !text.EndsWith(value, StringComparison.Ordinal))
            {
                return text;
            }

            return text.Substring(0, text.Length - value.Length);
        }
    }
}
