using System;

namespace AnalysisModel
{
	/// <summary>The property of a bond-slip bush between a bar and the concrete.</summary>
	[Serializable]
	public class PBush20 : IPBush20
	{
		/// <summary>A new property with every value zero.</summary>
		public static PBush20 Empty()
		{
			return new PBush20();
		}

		public int Id { get; set; }

		public int ID { get { return Id; } set { Id = value; } }

		public double Eccentricity { get; set; }

		public double HardeningStiffness { get; set; }

		public double InitialForce { get; set; }

		public double InitialSlip { get; set; }

		public double MaxSlip { get; set; }

		public double Prestrain { get; set; }

		public double SlipLimit { get; set; }

		public double Stiffness { get; set; }

		public double UltimateForce { get; set; }

		public double UltimateLimit { get; set; }

		public double YieldForce { get; set; }

		public double Area { get; set; }

		public double CapacityCompression { get; set; }

		public double CapacityForce { get; set; }

		public double CapacityForceC { get; set; }

		public double CapacityForceT { get; set; }

		public double RDimension { get; set; }

		public double SlipRadial { get; set; }

		public double SpacingMaximal { get; set; }

		public double X { get; set; }

		public double Y { get; set; }

		public double Z { get; set; }

		public bool BiaxialBending { get; set; }

		public bool UseRawER0Logarithmic { get; set; }

		public bool IsRigid { get; set; }

		public bool TensionStiffening { get; set; }

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
