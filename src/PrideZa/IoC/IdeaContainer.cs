using Unity;

namespace PrideZa.IoC
{
	/// <summary><see cref="IIdeaContainer"/> over a Unity container.</summary>
	public class IdeaContainer : IIdeaContainer
	{
		private readonly IUnityContainer container = new UnityContainer();

		public T Resolve<T>() => container.Resolve<T>();

		public bool IsRegistered<T>() => container.IsRegistered<T>();

		public void RegisterInstance<T>(T instance, InstanceLifetimeManager lifetimeManager = null)
			=> container.RegisterInstance(typeof(T), null, instance, lifetimeManager);
	}
}
