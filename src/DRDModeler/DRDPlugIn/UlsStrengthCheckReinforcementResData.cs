using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows.Media.Media3D;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Reinforcement strength check at one point of a bar for one increment: stress and strain
	/// along the bar axis, the stress and strain checks and the 1D elements of the bar the result
	/// belongs to.
	/// </summary>
	[DataContract]
	public class UlsStrengthCheckReinforcementResData : BaseCheckResData
	{
		[DataMember]
		public int ResultIndex { get; set; }

		[DataMember]
		public Point3D Point { get; set; }

		[DataMember]
		public double SigmaX { get; set; }

		[DataMember]
		public double EpsX { get; set; }

		[DataMember]
		public double SigmaCheck { get; set; }

		[DataMember]
		public double EpsCheck { get; set; }

		[DataMember]
		public List<int> Element1DValues { get; set; }
	}
}
