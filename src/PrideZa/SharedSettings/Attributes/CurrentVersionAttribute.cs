using System;

namespace PrideZa.SharedSettings.Attributes;

/// <summary>
/// Version of the stored value of a setting; a setting without it is version 1. Raising it keys the
/// value anew, so values stored under the old version are no longer read.
/// </summary>
[AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
public sealed class CurrentVersionAttribute : Attribute
{
	public CurrentVersionAttribute(int version)
	{
		Version = version;
	}

	public int Version { get; }
}
