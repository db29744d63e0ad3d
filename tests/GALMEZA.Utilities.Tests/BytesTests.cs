/*
 * Checks the byte-level helpers with xUnit: checksums, hex text to and from bytes, buffer
 * comparison, splitting byte arrays and BCD conversion. Each test builds its own input, so no test
 * depends on another.
 */
namespace GALMEZA.Utilities.Tests;

public class BytesTests
{
    [Theory]
    [InlineData(new byte[] { 0x01, 0x02, 0x03 }, 0xFA)]
    [InlineData(new byte[] { 0xFF, 0x02 }, 0xFF)]
    public void CalculateChecksum_IsTwosComplementOfByteSum(byte[] payload, byte expected)
    {
        // 0x01+0x02+0x03 = 6 gives 0x100-6 = 0xFA; 0xFF+0x02 = 0x101 keeps only the low byte 0x01,
        // giving 0xFF.
        Assert.Equal(expected, ArrayUtilities.CalculateChecksum(payload));
    }

    [Fact]
    public void ByteArrayToHexString_FormatsWithAndWithoutSpaces()
    {
        byte[] bytes = { 0x0A, 0xFF, 0x10 };

        Assert.Equal("0A FF 10", ArrayUtilities.ByteArrayToHexString(bytes, true));
        // The count 2 limits the output to the first two bytes, so 0x10 is left out.
        Assert.Equal("0AFF", ArrayUtilities.ByteArrayToHexString(bytes, 2, false));
        Assert.Equal("0AFF10", StringUtilities.ByteArrayToHexString(bytes, false));
    }

    [Fact]
    public void HexStringToByteArray_AcceptsSpacesAndReverses()
    {
        Assert.Equal(new byte[] { 0x0A, 0xFF, 0x10 }, StringUtilities.HexStringToByteArray(" 0A FF10 ", false));
        Assert.Equal(new byte[] { 0x10, 0xFF, 0x0A }, StringUtilities.HexStringToByteArray("0AFF10", true));
    }

    [Fact]
    public void HexStringToSpan_ReversesOnlyTheFilledPart()
    {
        // The span has room for four bytes while the text fills two; the reverse swaps those two
        // and leaves the last two zero.
        var destination = new byte[4];

        StringUtilities.HexStringToSpan("0A FF", destination, true);

        Assert.Equal(new byte[] { 0xFF, 0x0A, 0x00, 0x00 }, destination);
    }

    [Fact]
    public void HexText_BlankInvalidOrTooSmallSpan_Throws()
    {
        Assert.Throws<ArgumentException>(() => StringUtilities.HexStringToByteArray(" ", false));
        Assert.Throws<ArgumentException>(() => StringUtilities.HexStringToSpan("", new byte[1]));
        // Six digits need three bytes, one more than the span holds, which is an
        // ArgumentException; a non-hex digit or an odd digit count is a FormatException instead.
        Assert.Throws<ArgumentException>(() => StringUtilities.HexStringToSpan("0A0B0C", new byte[2]));
        Assert.Throws<FormatException>(() => StringUtilities.HexStringToSpan("0A1G", new byte[2]));
        Assert.Throws<FormatException>(() => StringUtilities.HexStringToSpan("0A1", new byte[2]));
    }

    [Fact]
    public void CompareBuffers_GivesZeroIndexOrShortBuffer()
    {
        byte[] first = { 1, 2, 3, 4 };

        Assert.Equal(0, ArrayUtilities.CompareBuffers(first, new byte[] { 1, 2, 3, 4 }, 4));
        // A mismatch gives its one-based position: the bytes differ at index 2, so 3. -1 comes
        // when the first buffer has too few bytes after its offset (three from index 1, four
        // asked), -2 when the second buffer is too short.
        Assert.Equal(3, ArrayUtilities.CompareBuffers(first, new byte[] { 1, 2, 9, 4 }, 4));
        Assert.Equal(0, ArrayUtilities.CompareBuffers(first, 2, new byte[] { 3, 4 }, 0, 2));
        Assert.Equal(-1, ArrayUtilities.CompareBuffers(first, 1, new byte[] { 2, 3, 4, 5 }, 0, 4));
        Assert.Equal(-2, ArrayUtilities.CompareBuffers(first, new byte[] { 1, 2 }, 3));
    }

    [Fact]
    public void SplitLines_SplitsOnCrLfAndKeepsTrailingSegment()
    {
        var lines = ArrayUtilities.SplitLines("ab\r\nc\r\nd"u8.ToArray());

        Assert.Equal(new[] { "ab", "c", "d" }, lines.Select(l => System.Text.Encoding.ASCII.GetString(l)));
    }

    [Fact]
    public void SplitBySeparator_SplitsOnEverySeparator()
    {
        var segments = ArrayUtilities.SplitBySeparator(new byte[] { 1, 0, 2, 2, 0, 3 }, new byte[] { 0 });

        Assert.Equal(new[] { new byte[] { 1 }, new byte[] { 2, 2 }, new byte[] { 3 } }, segments);
    }

    [Fact]
    public void Bcd_ConvertsBothWays()
    {
        Assert.Equal(0x1234u, BcdUtilities.ConvertBCD(1234));
        Assert.Equal(0x45, BcdUtilities.DecimalToBcd(45));
        Assert.Equal(45, BcdUtilities.BcdToDecimal(0x45));
    }

    [Fact]
    public void Bcd_AboveNinetyNineOrNibbleAboveNine_Throws()
    {
        Assert.Throws<ArgumentOutOfRangeException>(() => BcdUtilities.DecimalToBcd(100));
        // Each nibble must be 0-9; 0xA1 fails on the high nibble and 0x1A on the low one.
        Assert.Throws<ArgumentOutOfRangeException>(() => BcdUtilities.BcdToDecimal(0xA1));
        Assert.Throws<ArgumentOutOfRangeException>(() => BcdUtilities.BcdToDecimal(0x1A));
    }

    [Fact]
    public void ConvertBigIntToBcd_FillsWithF()
    {
        // The digits of 12345 are packed two per byte, high nibble first, and the spare nibble
        // after 5 and the whole fourth byte are filled with F.
        Assert.Equal(new byte[] { 0x12, 0x34, 0x5F, 0xFF }, BcdUtilities.ConvertBigIntToBcd(12345, 4));
    }
}
