using ConModeler.Data;

namespace PrideZa.ConnectionChecks.Models
{
	/// <summary>
	/// A connection project held in memory: its data contract (connections and shared libraries).
	/// </summary>
	public interface IIdeaProjectModel
	{
		ConDataContract DataContract { get; }
	}
}
