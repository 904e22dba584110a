using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Result of the check of one bolt in timber in one load case: its tension and the shear force
	/// of each shear plane.
	/// </summary>
	[DataContract]
	public class BoltCheckResDataTimber : BaseCheckResData
	{
		[DataMember]
		public double BoltTensionForce { get; set; }

		[DataMember]
		public List<double> BoltShearForces { get; set; } = new List<double>();
	}
}
