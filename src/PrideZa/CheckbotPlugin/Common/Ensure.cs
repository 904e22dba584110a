using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.CheckbotPlugin.Common;

/// <summary>
/// Argument checks of the plugin system.
/// </summary>
public static class Ensure
{
    public static void NotNull(object value, string name)
    {
        if (value is null)
        {
            throw new ArgumentNullException(name);
        }
    }

    public static void NotEmpty(string value, string name)
    {
        if (string.IsNullOrEmpty(value))
        {
            throw new ArgumentException("Value cannot be null or empty.", name);
        }
    }

    public static void NotEmpty<T>(IEnumerable<T> value, string name)
    {
        NotNull(value, name);
        if (!value.Any())
        {
            throw new ArgumentException("Collection cannot be empty.", name);
        }
    }
}
