namespace AnalysisModel
{
	/// <summary>Settings of meshing and of the nonlinear analysis of a connection model (sizes, iterations, code factors).</summary>
	public interface IMeshSetup
	{
		bool AddBoreHoles { get; set; }

		bool AnalysisAllGNL { get; set; }

		bool AnalysisGNL { get; set; }

		bool ApplyGeneralDiagram { get; set; }

		bool LimitDeformationCheck { get; set; }

		bool RigidBP { get; set; }

		bool StopAtLimitStrain { get; set; }

		bool BaseMetal { get; set; }

		bool ApplyPlasticWeldElements { get; set; }

		bool ApplyBetapBoltShearResistance { get; set; }

		int AnchorLengthForStiffness { get; set; }

		int Mdiv { get; set; }

		int Nep { get; set; }

		int NumberIterations { get; set; }

		int NumEdgeElement { get; set; }

		int NumEdgeElementPlate { get; set; }

		int NumEdgeElementRhs { get; set; }

		int RhsDivision { get; set; }

		int AnalysisCheck { get; set; }

		int DesignCode { get; set; }

		int DesignSubcode { get; set; }

		int FireDesignMode { get; set; }

		int WeldingType { get; set; }

		int PboltLoadType { get; set; }

		double ElementSize { get; set; }

		double MinSize { get; set; }

		double MaxSize { get; set; }

		double LimitStrain { get; set; }

		double SizeRefinement { get; set; }

		double PlateThicknessBoltCoeff { get; set; }

		double PlateThicknessWeldCoeff { get; set; }

		double ShearGapSize { get; set; }

		double Kt { get; set; }

		double Ktn { get; set; }

		double Flt { get; set; }

		double Ks { get; set; }

		double Ksn { get; set; }

		double Fls { get; set; }

		double WeldEccFactor { get; set; }

		double WeldEpsFactor { get; set; }

		double WeldRefFactor { get; set; }

		double FrictionCoefficientPbolt { get; set; }

		double FactorPreloadBolt { get; set; }

		double DecreasingFtrd { get; set; }

		double Multiply { get; set; }

		double SafeFactorGammaM3EN { get; set; }

		double FilletWelds { get; set; }

		double ReductionFactorTension { get; set; }

		double ReductionFactorShear { get; set; }

		double BoltSlipResSafeFactor_Aisc { get; set; }

		double BoltTensileShearSafeFactorAisc { get; set; }

		double BoltBearingSafeFactorAisc { get; set; }

		double ServiceFactor_Mb { get; set; }

		double ServiceFactor_Mf { get; set; }

		double ServiceFactor_M0 { get; set; }

		double SafeFactor { get; set; }

		double SafeFactorFireGammaMfi { get; set; }

		double SafeFactorHtGammaMu { get; set; }

		double RefinementFactor { get; set; }
	}
}
