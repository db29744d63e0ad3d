/*
 * Converts between binary values and packed BCD, where each decimal digit takes one 4-bit nibble.
 * ConvertBCD and ConvertBigIntToBcd pack whole numbers, while DecimalToBcd and BcdToDecimal handle
 * a single two-digit byte. None of the methods keep shared state.
 */
using System;

namespace GALMEZA.Utilities
{
    public static class BcdUtilities
    {
        /// <summary>
        /// Places each decimal digit in its own nibble, lowest digit first. For example, 1234 gives
        /// 4, then 4+3*16=52, then 52+2*256=564, then 564+1*4096=4660, which is 0x1234. In the
        /// default unchecked context, factor wraps to zero after eight digits, so a ninth or tenth
        /// digit adds nothing.
        /// </summary>
        public static UInt32 ConvertBCD(UInt32 inputValue)
        {
            UInt32 factor = 16;
            UInt32 rbcd;
            rbcd = inputValue % 10;
            while (true)
            {
                inputValue /= 10;
                if (inputValue == 0)
                {
                    break;
                }
                rbcd += ( inputValue % 10 ) * factor;
                factor *= 16;
            }
            return rbcd;
        }

        /// <summary>
        /// Converts Decimal to BCD coding.
        /// </summary>
        /// <param name = "dec" > Decimal number</param>
        /// <returns>Byte in BCD coding</returns>
        public static Byte DecimalToBcd(int dec)
        {
            if (dec > 99)
            {
                throw new ArgumentOutOfRangeException(nameof(dec), "Number is above 99");
            }
            // The tens digit goes in the high nibble and the units digit in the low nibble, so 45
            // gives 0x45. Only values above 99 are rejected.
            return (Byte)(( dec / 10 << 4 ) + dec % 10);
        }

        /// <summary>
        /// Converts BCD integer to decimal.
        /// </summary>
        /// <param name = "bcd" > BCD number</param>
        /// <returns>Decimal number</returns>
        public static Int32 BcdToDecimal(Byte bcd)
        {
            if (bcd >> 4 >= 10)
            {
                throw new ArgumentOutOfRangeException(nameof(bcd), "High digit is above 9");
            }

            if (bcd % 16 >= 10)
            {
                throw new ArgumentOutOfRangeException(nameof(bcd), "Low digit is above 9");
            }

            // Each nibble must be 0 to 9, so 0x45 gives 4*10+5=45, and 0x4A throws.
            return ( bcd >> 4 ) * 10 + bcd % 16;
        }

        /// <summary>
        /// Packs the decimal text two digits per byte, most significant first. For example, 12345
        /// with 3 bytes gives 0x12, 0x34, 0x5F. The string needs at most 2*howManyBytes digits, or
        /// indexing runs past the array.
        /// </summary>
        public static Byte[] ConvertBigIntToBcd(Int64 numberToConvert, int howManyBytes)
        {
            Byte[] bcdVal = new Byte[howManyBytes];
            string numberToConvertStr = numberToConvert.ToString();
            string tmpBcdVal = string.Empty;

            for (int i = 0; i < howManyBytes; i++)
            {
                // Bytes that no digits reach stay 0xFF as padding.
                bcdVal[i] = 0xff;
            }

            for (int strIdx = 0; strIdx < numberToConvertStr.Length; strIdx++)
            {
                tmpBcdVal = tmpBcdVal + numberToConvertStr[strIdx];
                // A final unpaired digit goes in the high nibble, with 0xF in the low nibble as
                // filler.
                if (( strIdx == ( numberToConvertStr.Length - 1 ) ) && ( strIdx % 2 == 0 ))
                {
                    bcdVal[strIdx / 2] = 0xf;
                    bcdVal[strIdx / 2] |= (Byte)(( int.Parse(tmpBcdVal) % 10 ) << 4);
                }

                // Every second character completes a pair, so the two buffered digits are written
                // as one byte and the buffer is cleared.
                if (strIdx % 2 != 0)
                {
                    int tmp = int.Parse(tmpBcdVal);
                    bcdVal[( strIdx - 1 ) / 2] = (Byte)( tmp % 10 );
                    bcdVal[( strIdx - 1 ) / 2] |= (Byte)(( tmp / 10 ) << 4);
                    tmpBcdVal = string.Empty;
                }
            }

            return bcdVal;
        }
    }
}
