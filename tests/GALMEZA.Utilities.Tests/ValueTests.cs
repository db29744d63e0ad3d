/*
 * Checks the value helpers: type filtering, colour parsing and formatting, truncation, enum
 * parsing, network address parsing, ranges, hashing, SecureString reading, retries and serial port
 * listing. The serial port test compares against the host's own port list rather than fixed names.
 */
using System.Drawing;
using System.IO.Ports;
using System.Net;
using System.Security;
using GALMEZA.Utilities.Utilities;
using GALMEZA.Utilities.Utilities.Uart;

namespace GALMEZA.Utilities.Tests;

public class ValueTests
{
    [Fact]
    public void FilterCastAndExceptType_SplitByType()
    {
        object[] items = { "a", 1, "b" };

        // FilterCastType keeps the strings, typed as strings; FilterExceptType keeps everything
        // else, here the 1.
        Assert.Equal(new[] { "a", "b" }, CollectionUtilities.FilterCastType<object, string>(items));
        Assert.Equal(new object[] { 1 }, CollectionUtilities.FilterExceptType<object, string>(items));
        Assert.Empty(CollectionUtilities.FilterCastType<object, string>(Array.Empty<object>()));
    }

    [Fact]
    public void StringToColor_SixDigitsAreOpaqueAndEightKeepAlpha()
    {
        // Six digits give alpha 0xFF; eight digits are read alpha first, so 0x80FF8000 is alpha
        // 0x80 over FF8000. Two or five digits throw.
        Assert.Equal(Color.FromArgb(0xFF, 0xFF, 0x80, 0x00), ColorUtilities.StringToColor("#FF8000"));
        Assert.Equal(Color.FromArgb(0x80, 0xFF, 0x80, 0x00), ColorUtilities.StringToColor("0x80FF8000"));
        Assert.ThrowsAny<Exception>(() => ColorUtilities.StringToColor("FF"));
        Assert.ThrowsAny<Exception>(() => ColorUtilities.StringToColor("FF800"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ColorToString_ReadsBackAsTheSameColour(bool includeAlpha)
    {
        var color = Color.FromArgb(0xFF, 0x12, 0x34, 0x56);

        string text = ColorUtilities.ColorToString(color, includeAlpha, true);

        // The text starts with #, and alpha leads only when it is included; either form parses
        // back to an equal colour.
        Assert.Equal(includeAlpha ? "#FF123456" : "#123456", text);
        Assert.True(ColorUtilities.AreEqualColors(color, ColorUtilities.StringToColor(text)));
        // Same RGB but alpha 0x80, so AreEqualColors compares alpha too.
        Assert.False(ColorUtilities.AreEqualColors(color, Color.FromArgb(0x80, 0x12, 0x34, 0x56)));
    }

    [Theory]
    [InlineData(1.2346, 1.234)]
    [InlineData(-1.2346, -1.234)]
    [InlineData(1.2341, 1.234)]
    public void Truncate_GoesTowardZero(double value, double expected)
    {
        // Three decimal places are kept and the rest is cut toward zero, so -1.2346 becomes
        // -1.234, not -1.235; the double overload with no count gives the same three places.
        Assert.Equal((decimal)expected, DecimalUtilities.Truncate((decimal)value, 3));
        Assert.Equal((decimal)expected, DecimalUtilities.Truncate(value));
    }

    [Fact]
    public void ParseEnum_ReadsNameOrNumber()
    {
        Assert.Equal(DayOfWeek.Friday, EnumUtilities.ParseEnum<DayOfWeek>("Friday"));
        // 5 is Friday's value in DayOfWeek.
        Assert.Equal(DayOfWeek.Friday, EnumUtilities.ParseEnum<DayOfWeek>(5));
    }

#pragma warning disable CA1416 // The named form is Windows-only, but an unknown name fails before any Windows-only member.
    [Fact]
    public void GetLocalIPAddress_UnknownNetworkThrows()
    {
        Assert.Throws<InvalidOperationException>(() => NetworkUtilities.GetLocalIPAddress("no-such-network"));
    }
#pragma warning restore CA1416

    [Fact]
    public void StringToIP_ParsesOrThrows()
    {
        Assert.Equal(IPAddress.Loopback, NetworkUtilities.StringToIP("127.0.0.1"));
        Assert.Throws<InvalidOperationException>(() => NetworkUtilities.StringToIP("not an ip"));
    }

    [Theory]
    [InlineData("00-11-22-aa-bb-cc")]
    [InlineData("00:11:22:AA:BB:CC")]
    public void StringToMACAddress_AcceptsDashesAndColons(string mac)
    {
        // Dashes or colons in either case read as the same address, printed in upper case with
        // colons.
        Assert.Equal("00:11:22:AA:BB:CC", NetworkUtilities.StringToMACAddress(mac).MACAddressFormat());
    }

    [Fact]
    public void StringToMACAddress_InvalidThrows()
    {
        // Assert.Throws needs the exact type, so the helper throws a plain Exception here.
        Assert.Throws<Exception>(() => NetworkUtilities.StringToMACAddress("00:11:ZZ"));
    }

    [Fact]
    public void Range_ChecksValuesAndRanges()
    {
        var range = new Range<int>(1, 10);

        Assert.True(range.IsValid());
        Assert.False(new Range<int>(10, 1).IsValid());
        Assert.True(range.Contains(1));
        // false makes the bounds exclusive: 1 is outside, 5 inside.
        Assert.False(range.Contains(1, false));
        Assert.True(range.Contains(5, false));
        Assert.False(range.Contains(11));
        Assert.True(range.IsInsideRange(new Range<int>(0, 10)));
        // Exclusive bounds reject the equal range 1 to 10; a reversed inner range 3 to 2 is not
        // contained.
        Assert.False(range.IsInsideRange(new Range<int>(1, 10), false));
        Assert.True(range.ContainsRange(new Range<int>(2, 3)));
        Assert.False(range.ContainsRange(new Range<int>(3, 2)));
        Assert.Equal("[Min:1 - Max:10]", range.ToString());
    }

    [Fact]
    public void IsInRange_IsInclusive()
    {
        // Both ends count: 1 and 2 are inside 1 to 2, and 2.1 is not.
        Assert.True(RangeUtils.IsInRange(1, 1, 2));
        Assert.True(RangeUtils.IsInRange(2, 1, 2));
        Assert.False(RangeUtils.IsInRange(2.1, 1, 2));
    }

    [Fact]
    public void GetSHA1Password_HashesUtf8Bytes()
    {
        // The expected bytes are the SHA-1 digest of abc.
        Assert.Equal(Convert.FromHexString("a9d6c8324dd7c13bf798e82164c14c0bfe27f39f"), SHA1Utilities.GetSHA1Password("abc"));
    }

    [Fact]
    public void ToUnsecureString_ReadsSecureStringAndNullGivesEmpty()
    {
        var secure = new SecureString();
        foreach (char c in "pässword")
        {
            secure.AppendChar(c);
        }

        // A non-ASCII character checks that every character reads back; null gives an empty
        // string, not an exception.
        Assert.Equal("pässword", SecurePasswordDecoder.ToUnsecureString(secure));
        Assert.Equal(string.Empty, SecurePasswordDecoder.ToUnsecureString(null));
    }

    [Fact]
    public void ExecuteWithRetry_SucceedsAfterFailures()
    {
        int calls = 0, errors = 0;

        // The arguments are the action, the attempt count, a delay of 0 and a callback per
        // failure; two failures then a success give 3 calls, 2 callbacks and true.
        bool result = RetryUtilities.ExecuteWithRetry(() => { if (++calls < 3) throw new IOException(); }, 3, 0, _ => errors++);

        Assert.True(result);
        Assert.Equal(3, calls);
        Assert.Equal(2, errors);
    }

    [Theory]
    [InlineData(3, 3)]
    [InlineData(0, 0)]
    public void ExecuteWithRetry_EveryAttemptFailingOrNoAttemptsGivesFalse(int maxAttempts, int expectedCalls)
    {
        int calls = 0, errors = 0;

        // With 0 attempts the action never runs; otherwise each failed attempt reaches the
        // callback once.
        bool result = RetryUtilities.ExecuteWithRetry(() => { calls++; throw new IOException(); }, maxAttempts, 0, _ => errors++);

        Assert.False(result);
        Assert.Equal(expectedCalls, calls);
        Assert.Equal(expectedCalls, errors);
    }

    [Fact]
    public void GetComPorts_ListsSystemPortsInANewListEachCall()
    {
        var ports = SerialPortUtilities.GetComPorts();

        Assert.Equal(SerialPort.GetPortNames().Order(), ports.Order());
        // Each call returns a different list instance.
        Assert.NotSame(ports, SerialPortUtilities.GetComPorts());
    }
}
