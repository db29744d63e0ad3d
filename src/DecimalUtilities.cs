/*
 * Truncates decimals toward zero to a given number of fractional digits.
 */
using System;

namespace GALMEZA.Utilities
{
    public static class DecimalUtilities
    {
        public static decimal Truncate(decimal d, byte digits)
        {
            // If rounding moved away from zero, one unit of the last digit is taken back. For
            // example, 1.2346 rounds to 1.235, which is above d, so the result is 1.234.
            decimal truncate = Math.Round(d, digits);
            if (d > 0 && truncate > d)
            {
                return truncate - new decimal(1, 0, 0, false, digits);
            }

            if (d < 0 && truncate < d)
            {
                return truncate + new decimal(1, 0, 0, false, digits);
            }

            return truncate;
        }

        public static decimal Truncate(double d)
            => Truncate((decimal)d, 3);
    }
}
