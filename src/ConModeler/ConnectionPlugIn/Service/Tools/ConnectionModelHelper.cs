using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
	/// <summary>
	/// Helpers over the parts of a connection model.
	/// </summary>
	public static class ConnectionModelHelper
	{
		/// <summary>
		/// Name of the plate as the model shows it; empty for no plate.
		/// </summary>
		public static string GetPlateName(IPlate plate, IConnectionModel connectionModel)
		{
			return plate?.Name ?? string.Empty;
		}
	}
}
