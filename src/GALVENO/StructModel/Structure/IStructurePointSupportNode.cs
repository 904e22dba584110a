namespace GALVENO.StructModel.Structure
{
	/// <summary>A point support of a substructure.</summary>
	public interface IStructurePointSupportNode : IPointSupportNode
	{
	}
}
