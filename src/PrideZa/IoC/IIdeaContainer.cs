namespace PrideZa.IoC
{
	/// <summary>
	/// The application's dependency-injection container: instances are registered under a type and
	/// resolved by it.
	/// </summary>
	public interface IIdeaContainer
	{
		/// <summary>Resolves <typeparamref name="T"/>; a type that is neither registered nor constructible throws.</summary>
		T Resolve<T>();

		/// <summary>True when <typeparamref name="T"/> has a registration.</summary>
		bool IsRegistered<T>();

		/// <summary>
		/// Registers <paramref name="instance"/> under <typeparamref name="T"/>, replacing an earlier
		/// registration; without a lifetime manager the container holds the instance.
		/// </summary>
		void RegisterInstance<T>(T instance, InstanceLifetimeManager lifetimeManager = null);
	}
}
