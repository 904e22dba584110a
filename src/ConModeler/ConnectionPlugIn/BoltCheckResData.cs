using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Result of the bolt or anchor check of one item in one load case.
	/// </summary>
	[DataContract]
	public class BoltCheckResData : BaseCheckResData
	{
	}
}
