namespace PrideZa.SharedSettings.Providers;

/// <summary>
/// A source of stored setting values (file of the user, factory defaults, memory).
/// </summary>
public interface IProvider
{
}
