/*
 * Holds a generic interval between Min and Max and compares values and other intervals against it.
 * The bounds are mutable, and nothing stops Min from exceeding Max, so IsValid has to be checked;
 * the range-to-range checks return false when either side is invalid.
 */
using System;

namespace GALMEZA.Utilities
{
    public class Range<TValue> where TValue : IComparable<TValue>
    {
        public TValue Min { get; set; }
        public TValue Max { get; set; }

        public Range(TValue min, TValue max)
        {
            Min = min;
            Max = max;
        }

        public override string ToString()
            => $"[Min:{Min} - Max:{Max}]";

        /// <summary>
        /// Equal bounds count as valid, forming a single-point range.
        /// </summary>
        public bool IsValid()
            => Min.CompareTo(Max) <= 0;

        /// <summary>
        /// Exclusive mode excludes both endpoints: with [0,5], the value 5 is contained inclusively
        /// but not exclusively.
        /// </summary>
        public bool Contains(TValue value, bool isInclusive = true)
            => isInclusive ? 
                Min.CompareTo(value) <= 0 && 
                Max.CompareTo(value) >= 0 
                : 
                Min.CompareTo(value) < 0 && 
                Max.CompareTo(value) > 0;

        /// <summary>
        /// Tests whether this range lies within the argument; ContainsRange is the reverse test. In
        /// exclusive mode, identical ranges give false because shared endpoints fail.
        /// </summary>
        public bool IsInsideRange(Range<TValue> range, bool isInclusive = true)
            => IsValid()
               && range.IsValid()
               && range.Contains(Min, isInclusive)
               && range.Contains(Max, isInclusive);

        public bool ContainsRange(Range<TValue> range, bool isInclusive = true)
            => IsValid()
               && range.IsValid()
               && Contains(range.Min, isInclusive)
               && Contains(range.Max, isInclusive);
    }
}
