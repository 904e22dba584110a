using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A design group of connections in the structure model: connections designed together, for
	/// which the load extremes are gathered as one.
	/// </summary>
	public interface IConDesignGroup : IModelItem
	{
	}
}
