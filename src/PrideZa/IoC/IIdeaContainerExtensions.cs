using PrideZa.Diagnostics;

namespace PrideZa.IoC
{
	/// <summary>Registrations of the suite's services in an <see cref="IIdeaContainer"/>.</summary>
	public static class IIdeaContainerExtensions
	{
		/// <summary>
		/// Registers the logger of the suite's diagnostics, named after the container, so the types
		/// the container builds get it; returns the container for chaining.
		/// </summary>
		public static IIdeaContainer AddIdeaDiagnostics(this IIdeaContainer container)
		{
			container.RegisterInstance<IIdeaLogger>(IdeaDiagnostics.GetLogger(container.GetType()));
			return container;
		}
	}
}
