using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows.Media.Media3D;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Concrete strength check at one point of a wall for one calculation case and increment: the
	/// principal and equivalent stresses and strains, the stress and strain checks, the reduction
	/// factor kc and the 2D result types the check evaluated.
	/// </summary>
	[DataContract]
	public class UlsStrengthCheckConcreteResData : BaseCheckResData
	{
		[DataMember]
		public int CalcCaseId { get; set; }

		[DataMember]
		public int ResultIndex { get; set; }

		[DataMember]
		public int WsGeomDataId { get; set; }

		[DataMember]
		public Point3D Point { get; set; }

		[DataMember]
		public double SigmaCheck { get; set; }

		[DataMember]
		public double EpsCheck { get; set; }

		[DataMember]
		public double Sigma1 { get; set; }

		[DataMember]
		public double SigmaEq { get; set; }

		[DataMember]
		public double Eps1 { get; set; }

		[DataMember]
		public double Eps2 { get; set; }

		[DataMember]
		public double EpsEq { get; set; }

		[DataMember]
		public double Kc { get; set; }

		/// <summary>The checked result types, as Element2DValue numbers.</summary>
		[DataMember]
		public List<int> Element2DValues { get; set; } = new List<int>();
	}
}
