using CI.DataModel;
using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.ConnectionPresenter;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Setup of the analysis and checks of a connection (see <see cref="ConnectionSetup"/>).
	/// </summary>
	public interface IConnectionSetup
	{
		bool AnalysisAllGNL { get; set; }
		bool AnalysisGNL { get; set; }
		int AnchorLengthForStiffness { get; set; }
		bool ApplyBetapInfluence { get; set; }
		bool ApplyGeneralDiagram { get; set; }
		bool BaseMetalCapacity { get; set; }
		double DecreasingFtrd { get; set; }
		int DivisionCylindricalTubes { get; set; }
		int DivisionRectangularTubes { get; set; }
		double ExtensionLengthRationCloseSections { get; set; }
		double ExtensionLengthRationOpenSections { get; set; }
		double FactorPreloadBolt { get; set; }
		double Fls { get; set; }
		double Flt { get; set; }
		double FrictionCoefficientPbolt { get; set; }
		double GammaM3 { get; set; }
		double Ks { get; set; }
		double Ksn { get; set; }
		double Kt { get; set; }
		double Ktn { get; set; }
		double LimitDeformation { get; set; }
		bool LimitDeformationCheck { get; set; }
		double LimitPlasticStrain { get; set; }
		double MaxSize { get; set; }
		int Mdiv { get; set; }
		double MemberLengthRatio { get; set; }
		double MinSize { get; set; }
		double Multiply { get; set; }
		int Nep { get; set; }
		int NumElement { get; set; }
		int NumElementPlate { get; set; }
		int NumElementRhs { get; set; }
		int NumberIterations { get; set; }
		double PlateThicknessBoltCoeff { get; set; }
		double PlateThicknessWeldCoeff { get; set; }
		bool PlateWeldClashCheck { get; set; }
		PreloadedBoltsLoadTypeSNIP PreloadedBoltsLoadTypeSNIP { get; set; }
		bool RigidBP { get; set; }
		double ShearGapSize { get; set; }
		double SizeRefinement { get; set; }
		IModelItem SteelSetup { get; set; }
		bool StopAtLimitStrain { get; set; }
		double WeldEccFactor { get; set; }
		double WeldEpsFactor { get; set; }
		WeldEvaluation WeldEvaluationData { get; set; }
		double WeldRefFactor { get; set; }
		WeldingTypeSNIP WeldingTypeSNIP { get; set; }
	}
}
