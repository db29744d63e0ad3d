/*
 * Checks the text helpers: validating and formatting hex messages and hex values, splitting off a
 * name's ending number, sorting by that number, reformatting hex with odd-length handling,
 * grouping with spaces and parsing numbers. The expected strings pin down case, prefixes and
 * padding exactly.
 */
using GALMEZA.Utilities.Models;

namespace GALMEZA.Utilities.Tests;

public class TextTests
{
    [Fact]
    public void HexMessage_ValidatesAndFormats()
    {
        // Spaces and lower case are accepted and empty text counts as valid, but an odd digit
        // count does not.
        Assert.True(HexMessageUtilities.IsMessageData("0A 1b"));
        Assert.True(HexMessageUtilities.IsMessageData(""));
        Assert.False(HexMessageUtilities.IsMessageData("0A1"));
        Assert.Equal("0A1B", HexMessageUtilities.GetValidMessageValue("0a 1b"));
        // The lone trailing 1 is dropped rather than padded.
        Assert.Equal("0A", HexMessageUtilities.FormatValidMessageValue("0a1"));
    }

    [Fact]
    public void IsMessageData_RejectsLongHexRunWithBadEndQuickly()
    {
        // Eighty hex digits are followed by X; running the check on a task with a five-second wait
        // makes a check whose cost rises steeply with length fail here instead of hanging the run.
        var check = Task.Run(() => HexMessageUtilities.IsMessageData(string.Concat(Enumerable.Repeat("AB", 40)) + "X"));

        Assert.True(check.Wait(TimeSpan.FromSeconds(5)));
        Assert.False(check.Result);
    }

    [Fact]
    public void HexMessage_BlankGivesDefaultAndNoHexPairThrows()
    {
        // Blank or null input gives 00, while non-empty text without any hex pair throws.
        Assert.Equal("00", HexMessageUtilities.GetValidMessageValue(" "));
        Assert.Equal("00", HexMessageUtilities.FormatValidMessageValue(null));
        Assert.Throws<InvalidOperationException>(() => HexMessageUtilities.GetValidMessageValue("xyz"));
    }

    [Fact]
    public void HexValue_ValidatesAndFormatsWithLowerCasePrefix()
    {
        Assert.True(HexUtilities.IsHexData(" 0x1F "));
        // IsHexData needs the 0x prefix and ignores outer spaces; IsHexDataCandidate accepts bare
        // digits but rejects a prefix with no digits.
        Assert.False(HexUtilities.IsHexData("1F"));
        Assert.True(HexUtilities.IsHexDataCandidate("1f"));
        Assert.False(HexUtilities.IsHexDataCandidate("0x"));
        Assert.Equal("0x1F", HexUtilities.GetValidHexValue("1f"));
        // Upper-case 0X and inner spaces are accepted; the output has lower-case 0x and upper-case
        // digits.
        Assert.Equal("0x1F2A", HexUtilities.FormatValidHexValue("0X1f 2a"));
        Assert.Equal("1F2A", HexUtilities.FormatValidHexValueNoSuffix(" 1f 2a "));
    }

    [Fact]
    public void HexValue_BlankOrInvalidGivesDefaultAndBarePrefixThrows()
    {
        Assert.Equal("00", HexUtilities.GetValidHexValue(""));
        Assert.Equal("00", HexUtilities.GetValidHexValue("zz"));
        Assert.Throws<InvalidOperationException>(() => HexUtilities.FormatValidHexValue("0x"));
    }

    /// <summary>
    /// A number at the end is split off; without one, even with a number at the start, the whole
    /// text stays as the name and the number is -1.
    /// </summary>
    [Theory]
    [InlineData("Item 12", "Item", 12)]
    [InlineData("Item", "Item", -1)]
    [InlineData("12 Item", "12 Item", -1)]
    public void GetNameValuePair_SplitsEndingNumber(string text, string name, int number)
    {
        Assert.Equal(Tuple.Create(name, number), NameValuePairUtilities.GetNameValuePair(text));
    }

    [Fact]
    public void GetNameValuePair_EmptyGivesNull()
    {
        Assert.Null(NameValuePairUtilities.GetNameValuePair(""));
    }

    [Fact]
    public void SortWithEndingNumbers_NoNumberSortsAsZero()
    {
        // Only the ending number decides the order, and text without one counts as 0: c (0), a2
        // (2), b10 (10).
        Assert.Equal(new[] { "c", "a2", "b10" }, SortUtilities.SortWithEndingNumbers(new[] { "b10", "a2", "c" }));

        var items = new[] { (Id: 1, Name: "x 3"), (Id: 2, Name: "y 1") };
        // The selector picks Name, so y 1 comes before x 3 and the ids read 2, 1.
        Assert.Equal(new[] { 2, 1 }, SortUtilities.GetSortedColWithEndingNumbers(items, i => i.Name).Select(i => i.Id));
    }

    /// <summary>
    /// 0x1G gives 01: the x and G are gone, leaving two digits, so nothing is removed.
    /// AddLeadingZero turns abc into 0ABC before the pairs are spaced, and with None the odd digit
    /// stays as a final single group.
    /// </summary>
    [Theory]
    [InlineData("0x1G", false, HexOddLengthAction.RemoveLastChar, "01")]
    [InlineData("abc", false, HexOddLengthAction.None, "ABC")]
    [InlineData("abc", false, HexOddLengthAction.RemoveLastChar, "AB")]
    [InlineData("abc", false, HexOddLengthAction.RemoveFirstChar, "BC")]
    [InlineData("abc", true, HexOddLengthAction.AddLeadingZero, "0A BC")]
    [InlineData("abc", false, HexOddLengthAction.AddTrailingZero, "ABC0")]
    [InlineData("abcde", true, HexOddLengthAction.None, "AB CD E")]
    [InlineData(" ", true, HexOddLengthAction.None, "")]
    public void ConvertToHexFormatString_AppliesOddLengthAction(string input, bool spaces, HexOddLengthAction action, string expected)
    {
        Assert.Equal(expected, StringUtilities.ConvertToHexFormatString(input, spaces, action));
    }

    [Fact]
    public void HexMessageToStringFormat_PadsLoneZeroAndRemovesSpaces()
    {
        Assert.Equal("00", StringUtilities.HexMessageToStringFormat(""));
        // A lone 0 is padded to 00, and the spaces between pairs are removed.
        Assert.Equal("00", StringUtilities.HexMessageToStringFormat("0"));
        Assert.Equal("0A1B", StringUtilities.HexMessageToStringFormat("0A 1B"));
        Assert.Equal("abc", StringUtilities.GetStringWithoutSpaces(" a b\tc "));
    }

    [Fact]
    public void GetCharValue_ReadsHexDigitsAndThrowsOnOthers()
    {
        Assert.Equal(7, StringUtilities.GetCharValue('7'));
        Assert.Equal(15, StringUtilities.GetCharValue('f'));
        Assert.Equal(10, StringUtilities.GetCharValue('A'));
        Assert.Throws<InvalidOperationException>(() => StringUtilities.GetCharValue('g'));
    }

    [Theory]
    [InlineData(StringCompletion.Leading, "0A BC ")]
    [InlineData(StringCompletion.Trailing, "AB C0 ")]
    [InlineData(StringCompletion.None, "AB C ")]
    public void SeparateStringInSpaces_PadsOddLength(StringCompletion completion, string expected)
    {
        // Each two-character group is followed by a space, the last one included; Leading pads ABC
        // to 0ABC, Trailing to ABC0.
        Assert.Equal(expected, StringUtilities.SeparateStringInSpaces("ABC", 2, completion));
    }

    [Fact]
    public void SeparateStringInSpaces_EmptyThrows()
    {
        Assert.Throws<ArgumentException>(() => StringUtilities.SeparateStringInSpaces("", 2, StringCompletion.None));
    }

    [Theory]
    [InlineData("42", 42)]
    [InlineData("0x1F", 31)]
    [InlineData("#1F", 31)]
    public void ConvertStringToInt32_ReadsDecimalAndHex(string text, int expected)
    {
        Assert.Equal(expected, StringUtilities.ConvertStringToInt32(text));
    }

    [Fact]
    public void ConvertStringToInt32_InvalidThrows()
    {
        // Without a 0x or # prefix the text is read as decimal, so abc is rejected.
        Assert.Throws<ArgumentException>(() => StringUtilities.ConvertStringToInt32("abc"));
    }
}
