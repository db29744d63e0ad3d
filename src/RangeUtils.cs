/*
 * Inclusive bounds check, min <= value <= max; a NaN value always gives false.
 */
namespace GALMEZA.Utilities
{
    public static class RangeUtils 
    {
        public static bool IsInRange(double value, double min, double max) 
            => max >= value 
            && value >= min;
    }
}
