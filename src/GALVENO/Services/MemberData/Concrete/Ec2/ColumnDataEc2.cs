using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Setup.Concrete;

namespace GALVENO.Services.MemberData.Concrete.Ec2
{
	/// <summary>Column data of a concrete member to EN 1992-1-1: lengths, supports, imperfections and second-order effects, in y and z.</summary>
	public class ColumnDataEc2
	{
		public InputValue ImperfectionsInput { get; set; }

		public InputValue SecondOrderEffectInput { get; set; }

		public bool CalculateY { get; set; }

		public bool CalculateZ { get; set; }

		public double L { get; set; }

		public InputValue EffectiveLength { get; set; }

		public double L0Y { get; set; }

		public double L0Z { get; set; }

		public bool FEMLenghtFromFlexibleSupport { get; set; }

		public double FEML0Y { get; set; }

		public double FEML0Z { get; set; }

		public SupportType SupportTopY { get; set; }

		public SupportType SupportTopZ { get; set; }

		public SupportType SupportBottomY { get; set; }

		public SupportType SupportBottomZ { get; set; }

		public ImperfectionDirection ImperfectionDirection { get; set; }

		public bool BracedY { get; set; }

		public bool BracedZ { get; set; }

		public bool GeometricImperfectionsULS { get; set; }

		public bool GeometricImperfectionsSLS { get; set; }

		public EffectConsideredType EffectConsidered { get; set; }

		public double TotalL { get; set; }

		public int NumberOfVerticalMembersY { get; set; }

		public int NumberOfVerticalMembersZ { get; set; }

		public bool Calculation2ndOrderEffect { get; set; }

		public SecondOrderEffectMethodEc2 SecondOrderEffectMethod { get; set; }

		public ValueTypec0 ValueTypeOfc0Y { get; set; }

		public double UserValuec0Y { get; set; }

		public ValueTypec0 ValueTypeOfc0Z { get; set; }

		public double UserValuec0Z { get; set; }

		public ValueTypec ValueTypeOfcY { get; set; }

		public double UserValuecY { get; set; }

		public ValueTypec ValueTypeOfcZ { get; set; }

		public double UserValuecZ { get; set; }
	}
}
