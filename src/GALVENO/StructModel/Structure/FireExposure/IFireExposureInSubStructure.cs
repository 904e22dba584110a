using CI.DataModel;

namespace GALVENO.StructModel.Structure.FireExposure
{
	/// <summary>
	/// A fire exposure defined in a substructure: a model item kept in its own container.
	/// </summary>
	public interface IFireExposureInSubStructure : IModelItem
	{
	}
}
