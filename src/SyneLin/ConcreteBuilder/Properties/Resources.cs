using System.Globalization;
using System.Resources;

namespace SyneLin.ConcreteBuilder.Properties
{
	/// <summary>
	/// Strongly typed access to the Resources resource strings: each property reads its key from the
	/// resources for <see cref="Culture"/>.
	/// </summary>
	public class Resources
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("SyneLin.ConcreteBuilder.Properties.Resources", typeof(Resources).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string Nil => ResourceManager.GetString(nameof(Nil), Culture);
	}
}
