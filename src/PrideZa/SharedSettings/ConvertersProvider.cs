/*
 * Holds the injected Json.NET converters and decides which types are leaves. KeyBuilder stops
 * descending at such a type and emits one key for it.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.SharedSettings
{
    public class ConvertersProvider : IConvertersProvider
    {
        readonly IEnumerable<JsonConverter> converters;

        public ConvertersProvider(IEnumerable<JsonConverter> converters)
        {
            this.converters = converters;
        }

        public IEnumerable<JsonConverter> Converters => converters;

        /// <summary>
        /// Matching is by exact type, so int? or long count as final only when some converter's
        /// CanConvert accepts them.
        /// </summary>
        public bool IsFinalType(Type type)
        {
            return converters.Any(converter => converter.CanConvert(type))
                || type == typeof(bool)
                || type == typeof(string)
                || type == typeof(int)
                || type == typeof(double);
        }
    }
}
