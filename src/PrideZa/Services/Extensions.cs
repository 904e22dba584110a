/*
 * Turns a possibly null list into a list callers can safely use.
 */
namespace PrideZa.Services
{
    using System.Collections.Generic;

    public static class Extensions
    {
        /// <summary>
        /// A null input returns a new empty list on each call, so items added to it are lost unless
        /// the caller keeps the result.
        /// </summary>
        public static IList<T> EnsureNotNull<T>(this IList<T>? list) => list ?? new List<T>();
    }
}
