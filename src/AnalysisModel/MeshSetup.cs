using System;

namespace AnalysisModel
{
	/// <summary>Settings of meshing and of the nonlinear analysis of a connection model.</summary>
	[Serializable]
	public class MeshSetup : IMeshSetup, ICloneable
	{
		public bool AddBoreHoles { get; set; }

		public bool AnalysisAllGNL { get; set; }

		public bool AnalysisGNL { get; set; }

		public bool ApplyGeneralDiagram { get; set; }

		public bool LimitDeformationCheck { get; set; }

		public bool RigidBP { get; set; }

		public bool StopAtLimitStrain { get; set; }

		public bool BaseMetal { get; set; }

		public bool ApplyPlasticWeldElements { get; set; }

		public bool ApplyBetapBoltShearResistance { get; set; }

		public int AnchorLengthForStiffness { get; set; }

		public int Mdiv { get; set; }

		public int Nep { get; set; }

		public int NumberIterations { get; set; }

		public int NumEdgeElement { get; set; }

		public int NumEdgeElementPlate { get; set; }

		public int NumEdgeElementRhs { get; set; }

		public int RhsDivision { get; set; }

		public int AnalysisCheck { get; set; }

		public int DesignCode { get; set; }

		public int DesignSubcode { get; set; }

		public int FireDesignMode { get; set; }

		public int WeldingType { get; set; }

		public int PboltLoadType { get; set; }

		public double ElementSize { get; set; }

		public double MinSize { get; set; }

		public double MaxSize { get; set; }

		public double LimitStrain { get; set; }

		public double SizeRefinement { get; set; }

		public double PlateThicknessBoltCoeff { get; set; }

		public double PlateThicknessWeldCoeff { get; set; }

		public double ShearGapSize { get; set; }

		public double Kt { get; set; }

		public double Ktn { get; set; }

		public double Flt { get; set; }

		public double Ks { get; set; }

		public double Ksn { get; set; }

		public double Fls { get; set; }

		public double WeldEccFactor { get; set; }

		public double WeldEpsFactor { get; set; }

		public double WeldRefFactor { get; set; }

		public double FrictionCoefficientPbolt { get; set; }

		public double FactorPreloadBolt { get; set; }

		public double DecreasingFtrd { get; set; }

		public double Multiply { get; set; }

		public double SafeFactorGammaM3EN { get; set; }

		public double FilletWelds { get; set; }

		public double ReductionFactorTension { get; set; }

		public double ReductionFactorShear { get; set; }

		public double BoltSlipResSafeFactor_Aisc { get; set; }

		public double BoltTensileShearSafeFactorAisc { get; set; }

		public double BoltBearingSafeFactorAisc { get; set; }

		public double ServiceFactor_Mb { get; set; }

		public double ServiceFactor_Mf { get; set; }

		public double ServiceFactor_M0 { get; set; }

		public double SafeFactor { get; set; }

		public double SafeFactorFireGammaMfi { get; set; }

		public double SafeFactorHtGammaMu { get; set; }

		public double RefinementFactor { get; set; }

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
