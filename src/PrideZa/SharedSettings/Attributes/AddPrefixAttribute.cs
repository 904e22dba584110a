using System;

namespace PrideZa.SharedSettings.Attributes;

/// <summary>
///     Atribute specifies adding a prefix to the property serialization.
/// </summary>
[AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = false)]
public sealed class AddPrefixAttribute : Attribute
{
    /// <summary>
    /// The prefix is kept as given; no check is made for null or empty.
    /// </summary>
    public AddPrefixAttribute(string prefix)
    {
        Prefix = prefix;
    }

    public string Prefix { get; }
}
