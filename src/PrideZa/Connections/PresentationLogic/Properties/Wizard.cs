using System.Resources;

namespace PrideZa.Connections.PresentationLogic.Properties
{
	/// <summary>
	/// Texts of the new-item wizard, read by key from its resources.
	/// </summary>
	public class Wizard
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("PrideZa.Connections.PresentationLogic.Properties.Wizard", typeof(Wizard).Assembly);
	}
}
