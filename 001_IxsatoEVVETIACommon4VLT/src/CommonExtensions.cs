using System;
using System.Collections.Generic;
using System.Linq;
using Ixsato.EVVETIA.Common4VLT.Utilities;

namespace Ixsato.EVVETIA.Common4VLT
{
    /// <summary>
    /// Extension forms of the Utilities.Conversions helpers and of a few collection and enum
    /// checks, so callers can write value.ToInt() or list.IsNullOrEmpty().
    /// </summary>
    public static class CommonExtensions
    {
        public static bool ToBool(this object value) { return Conversions.ToBool(value); }

        public static int ToInt(this object value) { return Conversions.ToInt(value); }

        public static long ToLong(this object value) { return Conversions.ToLong(value); }

        public static double ToDouble(this object value) { return Conversions.ToDouble(value); }

        public static string StringEncode(this string value) { return Conversions.StringEncode(value); }

        public static string StringDecode(this string value) { return Conversions.StringDecode(value); }

        /// <summary>
        /// Parses a stored enum member name, e.g. "Contains" gives StringPropertyConditions.Contains;
        /// an unknown name throws.
        /// </summary>
        public static T ToEnums<T>(this string value) where T : struct
        {
            return (T)Enum.Parse(typeof(T), value);
        }

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> list)
        {
            return list == null || !list.Any();
        }

        public static bool IsFilled<T>(this IEnumerable<T> list)
        {
            return !list.IsNullOrEmpty();
        }
    }
}
