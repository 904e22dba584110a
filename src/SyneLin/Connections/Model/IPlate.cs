using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
	public partial interface IPlate
	{
		/// <summary>
		/// Kind of the plate (structural or negative volume), with the flag of an uncoiled base plate.
		/// </summary>
		PlateType PlateType { get; }
	}
}
