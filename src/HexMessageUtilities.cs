/*
 * Validates and normalises strings of space-separated two-digit hex bytes. Input is first reshaped
 * by StringUtilities.ConvertToHexFormatString and then checked against the byte-pair pattern.
 */
using GALMEZA.Utilities.Models;
using System;
using System.Text.RegularExpressions;

namespace GALMEZA.Utilities
{
    public static class HexMessageUtilities
    {
        /// <summary>
        /// Allows optional leading whitespace, then one or more two-character hex pairs, each
        /// optionally followed by whitespace.
        /// </summary>
        private const string MessageRegexPattern = "^(\\s*)([\\dA-F]{2}(\\s*))+$";

        public static readonly string DefaultMessageValue = "00";

        /// <summary>
        /// A null or empty value counts as valid message data.
        /// </summary>
        public static bool IsMessageData(string value) =>
            string.IsNullOrEmpty(value) 
            || Regex.IsMatch(value, MessageRegexPattern, RegexOptions.IgnoreCase);

        public static string GetValidMessageValue(string input)
        {
            if(string.IsNullOrWhiteSpace(input))
            {
                return DefaultMessageValue;
            }
            string result = Regex.Match(FormatValidMessageValue(input), MessageRegexPattern, RegexOptions.IgnoreCase).Value;

            // A blank input yields "00", but input that still fails the pattern after formatting
            // throws instead of falling back.
            if(string.IsNullOrEmpty(result))
            {
                throw new InvalidOperationException("Could not get valid message from value '"+ input + "'.");
            }

            return result;
        }

        public static string FormatValidMessageValue(string input)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return DefaultMessageValue;
            }

            return StringUtilities.ConvertToHexFormatString(input, false, HexOddLengthAction.RemoveLastChar);
        }
    }
}
