/*
 * Filters a sequence by runtime type, either keeping only elements of a type or dropping them. An
 * empty source returns an empty list at once.
 */
using System.Collections.Generic;
using System.Linq;

namespace GALMEZA.Utilities
{
    public static class CollectionUtilities
    {
        /// <summary>
        /// The filter runs eagerly through ToList, so later changes to the source are not
        /// reflected; FilterExceptType instead returns a deferred query.
        /// </summary>
        public static IEnumerable<TNew> FilterCastType<TOriginal, TNew>(IEnumerable<TOriginal> settingsDevices)
        {
            if(!settingsDevices.Any())
            {
                return new List<TNew>();
            }
            return settingsDevices
                           .Where(x=>x is TNew)
                           .ToList()
                           .Cast<TNew>();
        }

        public static IEnumerable<TOriginal> FilterExceptType<TOriginal, TExpect>(IEnumerable<TOriginal> settingsDevices)
        {
            if (!settingsDevices.Any())
            {
                return new List<TOriginal>();
            }
            return settingsDevices.Where(x => !(x is TExpect));
        }
    }
}
