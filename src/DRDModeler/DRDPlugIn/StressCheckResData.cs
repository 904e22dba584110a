using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Stress limitation check result of one item.
	/// </summary>
	[DataContract]
	public class StressCheckResData : BaseCheckResData
	{
	}
}
