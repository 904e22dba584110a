using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
	public partial interface IPlate
	{
		/// <summary>
		/// Kind of the plate (structural or negative volume), with the flag of an uncoiled base plate.
		/// </summary>
		PlateType PlateType { get; }

		/// <summary>
		/// True for a plate made as a copy of another plate (a general plate created with its
		/// IsCopy parameter set).
		/// </summary>
		bool IsCopy { get; set; }

		/// <summary>
		/// Number of a piece split off a plate by a cut: each new piece takes the number of the plate
		/// it was split from plus one.
		/// </summary>
		int SubIndex { get; set; }

		/// <summary>
		/// Region (in global coordinates, like Region) of the plate before the cut that split this
		/// piece off it; null when the plate was not split off another.
		/// </summary>
		CI.Geometry3D.IRegion3D OriginalRegion { get; set; }
	}
}
