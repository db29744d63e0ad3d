/*
 * Recognises and normalises 0x-prefixed hexadecimal strings. Formatting strips spaces, uppercases
 * the digits, adds a lowercase 0x prefix, and falls back to "00" for blank input.
 */
using System;
using System.Text.RegularExpressions;

namespace GALMEZA.Utilities
{
    public static class HexUtilities
    {
        /// <summary>
        /// The strict pattern requires the 0x prefix; the candidate pattern below makes it
        /// optional.
        /// </summary>
        private const string HexRegexPattern = @"^(\s*)0x[\dA-F]+(\s*)$";

        private const string HexCandidateRegexPattern = @"^(\s*)(0x)?[\dA-F]+(\s*)$";

        public static readonly string DefaultHexValue = "00";

        public static readonly string HexadecimalPreffix = "0x";

        public static bool IsHexData(string value) =>
            Regex.IsMatch(value, HexRegexPattern, RegexOptions.IgnoreCase);

        public static bool IsHexDataCandidate(string value) =>
            Regex.IsMatch(value, HexCandidateRegexPattern, RegexOptions.IgnoreCase);

        public static string GetValidHexValue(string input)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return DefaultHexValue;
            }

            // If the formatted text still fails the strict pattern, for example because it holds a
            // tab or a non-hex letter, the result is "00" rather than an exception.
            string result = Regex.Match(FormatValidHexValue(input), HexRegexPattern, RegexOptions.IgnoreCase).Value;

            if (string.IsNullOrEmpty(result))
            {
                return DefaultHexValue;
            }

            return result;
        }

        /// <summary>
        /// For example, " 0x1a" gives "0X1A" after uppercasing, the prefix check ignores case, and
        /// the last step restores the prefix, giving "0x1A". The default "00" is returned without a
        /// prefix.
        /// </summary>
        public static string FormatValidHexValue(string input)
        {
            string result = FormatValidHexValueNoSuffix(input);

            if (result == DefaultHexValue)
            {
                return result;
            }

            if (!result.StartsWith(HexadecimalPreffix, StringComparison.OrdinalIgnoreCase))
            {
                result = HexadecimalPreffix + result;
            }

            // Only a bare prefix reaches this check: "0x" stays two characters and throws.
            if (result.Length < 3)
            {
                throw new InvalidOperationException($"{result} is not a valid hex number. Length must be greater than 3. Current: {result.Length}");
            }

            result = result.Substring(0, 2).ToLower() + result.Substring(2).ToUpper();
            return result;
        }

        public static string FormatValidHexValueNoSuffix(string input)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return DefaultHexValue;
            }

            return input.RemoveAllWhiteSpaces().ToUpper();
        }

        /// <summary>
        /// Only the space character is removed; tabs and newlines stay in the string.
        /// </summary>
        private static string RemoveAllWhiteSpaces(this string str) => str.Replace(" ", "");
    }
}
