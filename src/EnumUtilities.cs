/*
 * Parses the ToString text of any value into enum T; Enum.Parse throws when the text matches no
 * member or number.
 */
using System;

namespace GALMEZA.Utilities
{
    public static class EnumUtilities
    {
        public static T ParseEnum<T>(object value) where T : Enum
            => (T)Enum.Parse(typeof(T), value.ToString());
    }
}
