using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Result of the concrete block check of one item in one load case.
	/// </summary>
	[DataContract]
	public class ConcreteBlockCheckResData : BaseCheckResData
	{
	}
}
