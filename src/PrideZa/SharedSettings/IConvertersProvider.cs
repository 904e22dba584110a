/*
 * Supplies JSON converters and says whether a given type is final.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PrideZa.SharedSettings;

public interface IConvertersProvider
{
    IEnumerable<JsonConverter> Converters { get; }

    bool IsFinalType(Type type);
}
