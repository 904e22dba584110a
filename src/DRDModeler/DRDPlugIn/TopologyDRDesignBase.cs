using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Base of the topology items of a detail design model (members, diaphragms, fixing devices,
	/// reinforcement) that are saved as XML attributes and as data contracts.
	/// </summary>
	[DataContract]
	public abstract class TopologyDRDesignBase
	{
	}
}
