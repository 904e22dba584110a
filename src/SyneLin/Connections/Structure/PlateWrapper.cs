using SyneLin.Connections.Data;

namespace SyneLin.Connections.Structure
{
	public partial class PlateWrapper
	{
		/// <summary>
		/// Passes straight through to the wrapped plate, like the wrapper's other members.
		/// </summary>
		public PlateType PlateType => wrappedPlate.PlateType;

		public bool IsCopy { get => wrappedPlate.IsCopy; set => wrappedPlate.IsCopy = value; }

		public int SubIndex { get => wrappedPlate.SubIndex; set => wrappedPlate.SubIndex = value; }

		public CI.Geometry3D.IRegion3D OriginalRegion { get => wrappedPlate.OriginalRegion; set => wrappedPlate.OriginalRegion = value; }
	}
}
