using Unity.Lifetime;

namespace PrideZa.IoC
{
	/// <summary>
	/// Lifetime of one registered instance: the container holds it and disposes it with itself.
	/// A manager serves a single registration, so each registration needs its own.
	/// </summary>
	public class InstanceLifetimeManager : ContainerControlledLifetimeManager
	{
	}
}
