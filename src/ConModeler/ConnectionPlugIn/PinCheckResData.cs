using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Result of the pin check of one item in one load case.
	/// </summary>
	[DataContract]
	public class PinCheckResData : BaseCheckResData
	{
	}
}
