/*
 * Converts between System.Drawing colors and hexadecimal text, and compares colors channel by
 * channel. StringToColor reads RRGGBB or AARRGGBB digits, and ColorToString, through GetColorStr,
 * writes them back in the same order, so output without the hash parses again.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;

namespace GALMEZA.Utilities
{
    public static class ColorUtilities
    {
        public static Color StringToColor(string strColor)
        {
            // Removing 0x matters because the next match stops at the first non-hex character, so
            // a leftover x would cut the value down to a lone 0.
            strColor = Regex.Replace(strColor.Trim(), "0x", string.Empty);
            strColor = Regex.Match(strColor, @"([A-F]|\d)+", RegexOptions.IgnoreCase).Value;

            // Each pair of hex digits becomes one byte, and an odd digit count makes FromHexString
            // throw. The indexes below undo the reversal, so FF8800 becomes bytes 00,88,FF and
            // then R=FF, G=88, B=00.
            byte[] colorBytes = Convert.FromHexString(strColor).AsEnumerable().Reverse().ToArray();
            Color color;
            switch (colorBytes.Length)
            {
                case 3:
                    color = Color.FromArgb(0xFF, colorBytes[2], colorBytes[1],
                        colorBytes[0]);
                    break;
                case 4:
                    color = Color.FromArgb(colorBytes[3], colorBytes[2], colorBytes[1],
                        colorBytes[0]);
                    break;
                // Any byte count other than three or four throws, including zero when no hex
                // digits were found.
                case 8:
                default:
                    throw new Exception("String length is not valid to represent a color: " + strColor + ".");
            }

            return color;
        }

        public static string ColorToString(Color appColor, bool includeAlpha, bool addHash = false)
        {
            return (addHash? "#" : string.Empty)+GetColorStr(appColor, includeAlpha);
        }

        private static string GetColorStr(Color appColor, bool includeAlpha)
        {
            if(includeAlpha)
            {
                // For A=255, R=16, G=32, B=48 this packs to FF102030.
                UInt32 colorBuffer = ((UInt32)appColor.A << 24 | (UInt32)appColor.R << 16 | (UInt32)appColor.G << 8 | (UInt32)appColor.B);
                return colorBuffer.ToString("X8");
            }

            return ((UInt32)appColor.R << 16 | (UInt32)appColor.G << 8 | (UInt32)appColor.B).ToString("X6");
        }

        public static bool AreEqualColors(Color colorOne, Color colorTwo)
            => colorOne.R == colorTwo.R
            && colorOne.G == colorTwo.G
            && colorOne.B == colorTwo.B
            && colorOne.A == colorTwo.A;
    }
}
