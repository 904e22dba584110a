using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Result of the summary check of one item in one load case.
	/// </summary>
	[DataContract]
	public class SummaryCheckResData : BaseCheckResData
	{
	}
}
