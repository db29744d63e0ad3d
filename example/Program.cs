/*
 * Runs a console demo of the utility classes, printing one labelled result per line: hex text
 * turned into bytes and back, a checksum, hex and BCD formatting, colour and MAC address parsing,
 * name and number splitting, sorting, truncation and a range check.
 */
using System.Drawing;
using GALMEZA.Utilities;
using GALMEZA.Utilities.Models;

byte[] payload = StringUtilities.HexStringToByteArray("02 10 A5 3C", false);
Console.WriteLine($"Payload:          {ArrayUtilities.ByteArrayToHexString(payload, true)}");
// The checksum is the two's complement of the byte sum, as BytesTests checks: 0x02+0x10+0xA5+0x3C
// = 0xF3, so 0x100-0xF3 prints 0x0D.
Console.WriteLine($"Checksum:         0x{ArrayUtilities.CalculateChecksum(payload):X2}");
Console.WriteLine($"Hex text:         {StringUtilities.ConvertToHexFormatString("1a2b3", true, HexOddLengthAction.AddLeadingZero)}");
Console.WriteLine($"Hex value:        {HexUtilities.GetValidHexValue("ff 7e")}");
Console.WriteLine($"BCD of 1234:      0x{BcdUtilities.ConvertBCD(1234):X}");
Console.WriteLine($"Colour #FF8000:   {ColorUtilities.StringToColor("#FF8000")}");
Console.WriteLine($"Colour as text:   {ColorUtilities.ColorToString(Color.SteelBlue, false, true)}");
Console.WriteLine($"MAC address:      {NetworkUtilities.StringToMACAddress("00-1a-2b-3c-4d-5e").MACAddressFormat()}");
Console.WriteLine($"Name and number:  {NameValuePairUtilities.GetNameValuePair("Sensor 12")}");
// Order follows the ending number, so this prints Port 1, Port 2, Port 10 rather than text order.
Console.WriteLine($"Sorted:           {string.Join(", ", SortUtilities.SortWithEndingNumbers(new[] { "Port 10", "Port 2", "Port 1" }))}");
Console.WriteLine($"Truncated 3.1459: {DecimalUtilities.Truncate(3.1459)}");
Console.WriteLine($"Range 1-10 has 7: {new GALMEZA.Utilities.Range<int>(1, 10).Contains(7)}");
