using GALMEZA.Extensions;
using GALMEZA.Utilities.Models;
using System.Buffers;
using System.ComponentModel;
using System.Text;

namespace GALMEZA.Utilities;

public static class StringUtilities
{
    public static string ConvertToHexFormatString(string str, bool appendSpaces, HexOddLengthAction action = HexOddLengthAction.RemoveLastChar)
    {
        if (string.IsNullOrWhiteSpace(str))
            return string.Empty;

        var builder = new StringBuilder(str.Length * 2);
        for (int i = 0; i < str.Length; i++)
        {
            var ch = str[i];
            if (char.IsWhiteSpace(ch))
                continue;

            // Characters that are not hex digits are dropped silently, so "0x1G" keeps only "01".
            if (CharExtensions.TryGetUppercaseHex(ch, out var upperHex))
                builder.Append(upperHex);
        }

        // Only reached when the cleaned text has an odd number of digits. An empty result, which
        // is even, is returned as empty.
        if (builder.Length % 2 != 0)
            ApplyOddLengthStringActions(builder, action);

        if (appendSpaces)
        {
            // Walks from the right so earlier insert positions stay valid. For an even length the
            // first gap is two from the end, e.g. "ABCDEF" becomes "AB CD EF". With None an odd
            // length stays odd, so the first gap is one from the end: "ABCDE" becomes "AB CD E".
            for (var i = builder.Length % 2 == 0 ? builder.Length - 2 : builder.Length - 1; i > 0; i -= 2)
                builder.Insert(i, ' ');
        }

        return builder.ToString();
    }

    private static void ApplyOddLengthStringActions(StringBuilder builder, HexOddLengthAction action)
    {
        switch (action)
        {
            case HexOddLengthAction.RemoveLastChar:
                builder.Remove(builder.Length - 1, 1);
                break;
            case HexOddLengthAction.RemoveFirstChar:
                builder.Remove(0, 1);
                break;
            case HexOddLengthAction.AddLeadingZero:
                builder.Insert(0, '0');
                break;
            case HexOddLengthAction.AddTrailingZero:
                builder.Append('0');
                break;
            case HexOddLengthAction.None:
            default:
                break;
        }
    }

    /// <summary>
    /// Converts a hex string in into a byte array. The input is allowed to contain spaces as separator.
    /// </summary>
    public static byte[] HexStringToByteArray(string str, bool reverseArray)
    {
        if (string.IsNullOrWhiteSpace(str))
            throw new ArgumentException($"'{nameof(str)}' cannot be null or whitespace.", nameof(str));

        if (str.Contains(' '))
            str = GetStringWithoutSpaces(str); // removes leading and trailing whitespaces, so trimming is not needed anymore

        if (reverseArray)
            return Convert.FromHexString(str)
                     .AsEnumerable()
                     .Reverse()
                     .ToArray();

        return Convert.FromHexString(str);
    }

    /// <summary>
    /// Converts a hex string into a byte span. The input is allowed to contain spaces as separator.
    /// </summary>
    public static void HexStringToSpan(string str, Span<byte> destination, bool reverseArray = false)
    {
        if (string.IsNullOrWhiteSpace(str))
            throw new ArgumentException($"'{nameof(str)}' cannot be null or whitespace.", nameof(str));

        if (str.Contains(' '))
            str = GetStringWithoutSpaces(str); // removes leading and trailing whitespaces, so trimming is not needed anymore

        // Check if destination span is large enough
        int requiredBytes = str.Length / 2;
        if (destination.Length < requiredBytes)
            throw new ArgumentException($"Destination span (length: {destination.Length}) is too small for hex string (requires: {requiredBytes} bytes).");

        if (Convert.FromHexString(str, destination, out _, out _) != OperationStatus.Done)
            throw new FormatException($"'{str}' is not hex text of whole bytes.");

        if (reverseArray)
            destination[..requiredBytes].Reverse(); // Reverse only the filled part
    }

    /// <summary>
    /// Formats a string to be sendable. For example, a '0' input will result in a "00" string.
    /// </summary>
    public static string HexMessageToStringFormat(string str)
    {
        // A lone "0" is padded to one full byte. Other odd-length input is passed through
        // unchanged.
        if (string.IsNullOrEmpty(str) || str.Equals("0"))
            return "00";

        // any space will not be allowed
        return GetStringWithoutSpaces(str);
    }

    public static string GetStringWithoutSpaces(string str)
    {
        if (string.IsNullOrEmpty(str))
            return string.Empty;

        var builder = new StringBuilder(str.Length);
        for (int i = 0; i < str.Length; i++)
        {
            char ch = str[i];
            if (!char.IsWhiteSpace(ch))
                builder.Append(ch);
        }

        return builder.ToString();
    }

    public static string ByteArrayToHexString(byte[] byteArray, int length, bool interByteSpace) =>
        interByteSpace
        ? BitConverter.ToString(byteArray, 0, length).Replace('-', ' ') // this is much faster than string.Join and LINQ
        : Convert.ToHexString(byteArray, 0, length);


    public static string ByteArrayToHexString(byte[] byteArray, bool interByteSpace) => ByteArrayToHexString(byteArray, byteArray.Length, interByteSpace);


    public static byte GetCharValue(char c)
    {
        switch (c)
        {
            case '0': return 0;
            case '1': return 1;
            case '2': return 2;
            case '3': return 3;
            case '4': return 4;
            case '5': return 5;
            case '6': return 6;
            case '7': return 7;
            case '8': return 8;
            case '9': return 9;
            case 'A':
            case 'a': return 10;
            case 'B':
            case 'b': return 11;
            case 'C':
            case 'c': return 12;
            case 'D':
            case 'd': return 13;
            case 'E':
            case 'e': return 14;
            case 'F':
            case 'f': return 15;
            default:
                throw new InvalidOperationException($"Could not parse char '{c}'.");
        }
    }

    public static string SeparateStringInSpaces(string input, int digitSpaceCount, StringCompletion completionMode, string leadingChar = "0")
    {
        if (string.IsNullOrEmpty(input))
            throw new ArgumentException($"'{nameof(input)}' cannot be null or empty.", nameof(input));

        // Padding depends on the total length being odd, not on digitSpaceCount. With Leading,
        // "ABC" becomes "0ABC".
        if (input.Length % 2 != 0 && completionMode != StringCompletion.None)
            input = completionMode == StringCompletion.Leading ? leadingChar + input : input + leadingChar;

        StringBuilder builder = new();
        for (int i = 0; i < input.Length; i += digitSpaceCount)
        {
            // The last group may be shorter than digitSpaceCount when the length is not a multiple
            // of it.
            var length = i + digitSpaceCount > input.Length ? input.Length - i : digitSpaceCount;
            builder.Append(input.AsSpan(i, length));
            // Every group, including the last, is followed by a space, so the result always ends
            // with one.
            builder.Append(' ');
        }

        return builder.ToString();
    }

    /// <summary>
    /// Int32Converter also accepts text beginning with "0x" or "#" as hex. Invalid text throws, and
    /// a null result throws when it is unboxed.
    /// </summary>
    public static int ConvertStringToInt32(string input) => (int)new Int32Converter().ConvertFromString(input);
}
