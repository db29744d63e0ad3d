/*
 * Orders strings, or items mapped to strings, by the integer at the end of their text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace GALMEZA.Utilities
{
    public static class SortUtilities
    {
        /// <summary>
        /// OrderBy is stable, so items with equal numbers keep their input order. For example,
        /// "Item 10", "Item 2" and "Misc" sort to "Misc" (key 0), "Item 2", "Item 10".
        /// </summary>
        public static IEnumerable<T> GetSortedColWithEndingNumbers<T>(IEnumerable<T> contentCol, Func<T, string> stringExtractionFunc)
            => contentCol.Select(c => (key: GetEndingNumber(stringExtractionFunc(c)), c))
                         .OrderBy(p => p.key)
                         .Select(p => p.c);

        public static IEnumerable<string> SortWithEndingNumbers(IEnumerable<string> stringCol)
            => stringCol.Select(s => (key: GetEndingNumber(s), value: s))
                        .OrderBy(p => p.key)
                        .Select(p => p.value);

        private static int GetEndingNumber(string name)
        {
            // The match may include trailing whitespace, which Int32.Parse accepts. A minus sign
            // is not captured, and digits beyond the int range throw.
            var number = Regex.Match(name, @"(\d)+\s*$").Value;
            if (string.IsNullOrEmpty(number))
            {
                return 0;
            }

            return Int32.Parse(number);
        }
    }
}
