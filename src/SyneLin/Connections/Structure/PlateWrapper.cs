using SyneLin.Connections.Data;

namespace SyneLin.Connections.Structure
{
	public partial class PlateWrapper
	{
		/// <summary>
		/// Passes straight through to the wrapped plate, like the wrapper's other members.
		/// </summary>
		public PlateType PlateType => wrappedPlate.PlateType;
	}
}
