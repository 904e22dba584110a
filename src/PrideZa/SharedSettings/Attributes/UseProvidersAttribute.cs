using System;

namespace PrideZa.SharedSettings.Attributes;

/// <summary>
/// Names, in reading order, the providers the settings given to the marked parameter are read from.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter, Inherited = false, AllowMultiple = false)]
public sealed class UseProvidersAttribute : Attribute
{
	public UseProvidersAttribute(params Type[] providerTypes)
	{
		ProviderTypes = providerTypes;
	}

	public Type[] ProviderTypes { get; }
}
