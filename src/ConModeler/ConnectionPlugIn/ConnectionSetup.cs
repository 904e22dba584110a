using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.ConnectionPlugIn
{
    using System;

    using CI.DataModel;

    using SyneLin.ConnectionPresenter;

    using PrideZa.ConnectionBasicTypes.Data;

    /// <summary>
    /// Class represents setup of connection plugin.
    /// </summary>
    public class ConnectionSetup : IConnectionSetup
    {
        /// <summary>
        /// </summary>
        public ConnectionSetup()
        {
            // The mesh sizes share the SI scale of the stiffness data, and MinSize (0.008) stays
            // below MaxSize (0.05). The constructor does not check that order, so callers that set
            // either value must keep it themselves.
            this.MinSize = 0.008;
            this.MaxSize = 0.05;
            this.NumElement = 12;
            this.NumElementRhs = 16;
            this.NumElementPlate = 20;
            // The default warning level (0.95) lies above the optimal level (0.6). Nothing here
            // enforces that order.
            this.WarnCheckLevel = 0.95;
            this.OptimalCheckLevel = 0.6;
            // The default limit plastic strain is 0.05, above the default warning plastic strain
            // of 0.03 set below. Both are plain ratios, not percentages.
            this.LimitPlasticStrain = 0.05;
            // This limit is only a default value. LimitDeformationCheck starts as false.
            this.LimitDeformation = 0.03;
            this.LimitDeformationCheck = false;
            this.AnalysisGNL = false;
            // Both GNL flags start as false, so the defaults run without geometrical nonlinearity.
            this.AnalysisAllGNL = false;
            this.WarnPlasticStrain = 0.03;
            // Tube division counts are integers. Unlike the doubles here, they cannot hold
            // fractional values.
            this.DivisionCylindricalTubes = 24;
            this.DivisionRectangularTubes = 3;
            this.StopAtLimitStrain = false;
            // This setting is an int, so the anchor length can only take whole values.
            this.AnchorLengthForStiffness = 8;
            this.ConcentrationFactor = 2;
            this.JointBetaFactor = 0.67;
            this.NumberIterations = 15;
            this.EffectiveAreaStressCoeff = 0.1;
            this.EffectiveAreaStressCoeffAISC = 0.4;
            this.FrictionCoefficient = 0.25;
            this.Mdiv = 3;
            // This enum member is written out here explicitly because the enum's own default value
            // would be its first member instead.
            this.WeldEvaluationData = WeldEvaluation.eMaxElementForce;
            this.AddBoreHoles = true;

            this.SizeRefinement = 2;
            // Both concrete factors are above one: 1.2 for installation and 1.5 for concrete.
            this.GammaInst = 1.2;
            this.GammaC = 1.5;
            this.PlateThicknessBoltCoeff = 0.5;
            this.PlateThicknessWeldCoeff = 0.5;
            this.MemberLengthRatio = 2.0;
            this.ExtensionLengthRationOpenSections = 1.25;
            this.ExtensionLengthRationCloseSections = 1.25;
            this.ShearGapElement = true;
            this.ShearGapSize = 1;
            this.CheckDetailing = false;
            this.StiffnessEvaluation = false;
            this.StiffnessFrameBraced = false;
            // The three spacing values are multiples of the fastener diameter. A bolt between
            // other bolts needs 2.2·d, one to an edge needs 1.2·d, and BP spacing needs 4.0·d.
            this.DistanceDiameterBetween = 2.2;
            this.DistanceDiameterEdge = 1.2;
            this.DistanceDiameterBetweenBP = 4.0;
            this.DeformationCapacity = true;
            this.ConeBreakoutCheckType = ConeBreakoutCheckType.ModifiedFib;
            this.ApplyGeneralDiagram = false;

            // These locals only feed the default bolt stiffness and limit forces below. They are
            // SI values: radius in metres, modulus and strength in pascals, length in metres.
            var r = 0.008;
            // With r = 0.008 m, a = π · 0.008² ≈ 2.011e-4 m².
            var a = Math.PI * r * r; // průřez šroubu
            // The modulus is written in MPa and scaled by 1e6, giving 2.1e11 Pa.
            var ew = 2.1e5 * 1e6;
            var hw = 0.2;
            // The strength is written in MPa and scaled by 1e6, giving 8e8 Pa.
            var fs = 800 * 1e6;

            // Axial stiffness E·A/L: 2.1e11 · 2.011e-4 / 0.2 ≈ 2.11e8 N/m. Changing r, ew or hw
            // changes this default, and Ks with it.
            this.Kt = ew * a / hw;
            // Shear stiffness defaults to exactly the tension stiffness. Any later change to Kt
            // does not carry over, because only the value is copied here.
            this.Ks = this.Kt;
            // The chained assignment gives tension and shear limits the same value: 8e8 · 2.011e-4
            // ≈ 1.61e5 N.
            this.Flt = this.Fls = fs * a;
            // The nut-form stiffnesses default to 1e-3, many orders of magnitude below the
            // shaft-form values of about 2.11e8.
            this.Ktn = 1e-3;
            this.Ksn = 1e-3;
            this.ApplyBearingCheck = true;
            // The angle is stored in radians. 26.57° × π/180 ≈ 0.4637 rad.
            this.BearingAngle = Math.PI / 180.0 * 26.57;
            this.DecreasingFtrd = 0.85;
            // The default 0.00 means the eccentricity factor adds nothing unless it is changed.
            this.WeldEccFactor = 0.00;
            this.WeldEpsFactor = 0.08;
            this.GammaM3 = 1.25;
            // The 0.7 factor and the 0.3 friction coefficient apply to preloaded bolts.
            // FrictionCoefficient (0.25) is a separate value used for plate interaction.
            this.FactorPreloadBolt = 0.7;
            this.FrictionCoefficientPbolt = 0.3;
            this.WeldRefFactor = 1.0;
            this.BaseMetalCapacity = false;
            this.AlphaCC = 1;
            this.CrackedConcrete = true;
            this.RigidBP = false;
            // This offset is given relative to the weld corner. The default is 1.50.
            this.FatigueSectionOffset = 1.50;
            // ED&M
            this.Multiply = 4.0;
            // Nep is an int number of parts, so the default of 6 cannot take fractional values.
            this.Nep = 6;
            this.DevelopedFillers = false;
            this.DeformationBoltHole = true;
            // This flag starts as false, so the weld-to-tube-corner clash check is off by default.
            this.PlateWeldClashCheck = false;
        }

        /// <summary>
        /// Gets or sets steel setup
        /// </summary>
        public IModelItem SteelSetup { get; set; }

        /// <summary>
        /// Gets or sets concrete setup
        /// </summary>
        [Obsolete]
        public IModelItem ConcreteSetup { get; set; }

        /// <summary>
        /// Gets or sets limited plastic strain. 
        /// </summary>
        public double LimitPlasticStrain { get; set; }

        /// <summary>
        /// Gets or sets limit deformation
        /// </summary>
        public double LimitDeformation { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether limit deformation check is active.
        /// </summary>
        public bool LimitDeformationCheck { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether 'Geometrical nonlinear analysis' analysis is activated.
        /// </summary>
        public bool AnalysisGNL { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether 'All steps in geometrical nonlinear analysis' analysis is activated.
        /// </summary>
        public bool AnalysisAllGNL { get; set; }

        /// <summary>
        /// Gets or sets warning plastic strain. 
        /// </summary>
        public double WarnPlasticStrain { get; set; }

        /// <summary>
        /// Gets or sets warning check level.
        /// </summary>
        public double WarnCheckLevel { get; set; }

        /// <summary>
        /// Gets or sets optimal check level.
        /// </summary>
        public double OptimalCheckLevel { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Gets or sets stop at limit strain. 
        /// </summary>
        public bool StopAtLimitStrain { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether plastic weld elements are applied. 
        /// </summary>
        [Obsolete]
        private bool ApplyPlasticWeldElements { get; set; }

        /// <summary>
        /// Gets or sets weld k coefficient. 
        /// </summary>
        [Obsolete]
        private double WeldKcoeff { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether bore holes are added. 
        /// </summary>
        public bool AddBoreHoles { get; set; }

        /// <summary>
        /// Gets or sets cylindrical tube division. 
        /// </summary>
        public int DivisionCylindricalTubes { get; set; }

        /// <summary>
        /// Gets or sets rectangular tube division.
        /// </summary>
        public int DivisionRectangularTubes { get; set; }

        /// <summary>
        /// Gets or sets length of anchor for representation by 3D elements.
        /// </summary>
        public int AnchorLengthForStiffness { get; set; }

        /// <summary>
        /// Gets or sets concentration factor usef for crack width calculation.
        /// </summary>
        public double ConcentrationFactor { get; set; }

        /// <summary>
        /// Gets or sets joint beta factor used for region of high shear.
        /// </summary>
        public double JointBetaFactor { get; set; }

        /// <summary>
        /// Gets or sets coefficient of friction for plate interaction.
        /// </summary>
        public double FrictionCoefficient { get; set; }

        /// <summary>
        /// Gets or sets effective area root stress coefficient.
        /// </summary>
        public double EffectiveAreaStressCoeff { get; set; }

        /// <summary>
        /// Gets or sets AISC effective area root stress coefficient.
        /// </summary>
        public double EffectiveAreaStressCoeffAISC { get; set; }

        /// <summary>
        /// Gets or sets the number of iterations for AISC - EN plate capacity
        /// </summary>
        public int NumberIterations { get; set; }

        /// <summary>
        /// Gets or sets division of circle element.
        /// </summary>
        public int Mdiv { get; set; }

        /// <summary>
        /// Gets or sets weld evaluation method.
        /// </summary>
        public WeldEvaluation WeldEvaluationData { get; set; }

        /// <summary>
        /// Gets or sets type of stress for preloaded bolt condition
        /// </summary>
        public PreloadedBoltsLoadTypeSNIP PreloadedBoltsLoadTypeSNIP { get; set; }

        /// <summary>
        /// Gets or sets SNIP welding type
        /// </summary>
        public WeldingTypeSNIP WeldingTypeSNIP { get; set; }

        /// <summary>
        /// Gets or sets influence of residual stresses
        /// </summary>
        public WeldLoadTypeCHN WeldLoadTypeCHN { get; set; }

        /// <summary>
        /// Gets or sets the friction joint service factor for SNIP.
        /// </summary>
        public FrictionJointServiceFactorSNIP FrictionJointServiceFactorSNIP { get; set; }

        /// <summary>
        /// Gets or sets welds check method for HK norm.
        /// </summary>
        public WeldCheckMethodHK WeldCheckMethodHK { get; set; }

        /// <summary>
        /// Gets or sets installation-related fitting factor. 
        /// </summary>
        public double GammaInst { get; set; }

        /// <summary>
        /// Gets or sets safety factor for concrete
        /// </summary>
        public double GammaC { get; set; }

        /// <summary>
        /// Gets or sets the ratio between a member length and its section height. 
        /// </summary>
        public double MemberLengthRatio { get; set; }

        /// <summary>
        /// Gets or sets the extension length ratio for open sections. 
        /// </summary>
        public double ExtensionLengthRationOpenSections { get; set; }

        /// <summary>
        /// Gets or sets the extension length ratio for closed or combined sections. 
        /// </summary>
        public double ExtensionLengthRationCloseSections { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether input detailing rules for IS and CHN norms are activated in CBFEM.
        /// </summary>
        public bool CheckDetailing { get; set; }

        /// <summary>
        /// Gets or sets type of stiffness evaluation
        /// </summary>
        public bool StiffnessEvaluation { get; set; }

        /// <summary>
        /// Gets or sets decision between frame braced and unbraced structures.
        /// </summary>
        public bool StiffnessFrameBraced { get; set; }

        /// <summary>
        /// Gets or sets a minimum distance between fasteners along the direction of load.
        /// </summary>
        public double DistanceDiameterBetween { get; set; }

        /// <summary>
        /// Gets or sets a minimum distance from the center of a fastener to the edge of an element in the direction of load application to the edge of an element towards which the load acts.
        /// </summary>
        public double DistanceDiameterEdge { get; set; }

        /// <summary>
        /// Gets or sets a minimum distance between fasteners along the direction of load.
        /// </summary>
        public double DistanceDiameterBetweenBP { get; set; }

        /// <summary>
        /// Gets or sets a type of cone breakout check.
        /// </summary>
        public ConeBreakoutCheckType ConeBreakoutCheckType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether bearing check is applied.
        /// </summary>
        public bool ApplyBearingCheck { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the bolt interaction flag is used in the design procedure.
        /// </summary>
        [Obsolete]
        public bool ApplyInteractionBolt { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether betap factor influence is used in the design procedure in concrete block component.
        /// </summary>
        public bool ApplyBetapInfluence { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether filler plate reduction factor is applied.
        /// </summary>
        public bool ApplyFillerPlateReductionFactor { get; set; }

        /// <summary>
        /// Gets or sets a angle of deformation inside bolts
        /// </summary>
        public double BearingAngle { get; set; }

        /// <summary>
        /// Gets or sets a decreasing factor of ft,Rd in bolt interaction for N + M 
        /// </summary>
        public double DecreasingFtrd { get; set; }

        /// <summary>
        /// This value is set to 0.00 in the constructor.
        /// </summary>
        public double WeldEccFactor { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the bolt interaction flag is used in the design procedure.
        /// </summary>
        [Obsolete]
        public bool ApplyBoltInteraction { get; set; }

        /// <summary>
        /// This value defaults to 0.08 in the constructor.
        /// </summary>
        public double WeldEpsFactor { get; set; }

        /// <summary>
        /// Gets or sets a weld reduction factor (rho).
        /// </summary>
        public double WeldRefFactor { get; set; }

        /// <summary>
        /// Gets or sets the factor of bolt preload. 
        /// </summary>
        public double FactorPreloadBolt { get; set; }

        /// <summary>
        /// Gets or sets the safety factor used for high strength bolts.
        /// </summary>
        public double GammaM3 { get; set; }

        /// <summary>
        /// Gets or sets the preloaded bolt friction coefficient.
        /// </summary>
        public double FrictionCoefficientPbolt { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether base metal capacity is calculated or not if welds are specified.
        /// </summary>
        public bool BaseMetalCapacity { get; set; }

        /// <summary>
        /// Gets or sets the long-term effects on shear capacity of anchor bolts.
        /// </summary>
        public double AlphaCC { get; set; }

        /// <summary>
        /// Gets or sets cracked / not cracked concrete.
        /// </summary>
        public bool CrackedConcrete { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether fillers are developed.
        /// </summary>
        public bool DevelopedFillers { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether deformation of bolt hole is considered.
        /// </summary>
        public bool DeformationBoltHole { get; set; }

        /// <summary>
        /// Gets or sets rigid/not rigid baseplate.
        /// </summary>
        public bool RigidBP { get; set; }

        /// <summary>
        /// Gets or sets bolt to edge distance parallel to load.
        /// </summary>
        public double BoltToEdgeDistParToLoad { get; set; }

        /// <summary>
        /// Gets or sets bolt to edge distance perpendicular to load for bearing bolts.
        /// </summary>
        public double BoltToEdgeDistPerpToLoadBearing { get; set; }

        /// <summary>
        /// Gets or sets bolt to edge distance perpendicular to load for preloaded bolts.
        /// </summary>
        public double BoltToEdgeDistPerpToLoadPreloaded { get; set; }

        /// <summary>
        /// Gets or sets compression check for IS norm.
        /// </summary>
        public CrtCompCheckIS CrtCompCheckIS { get; set; }

        /// <summary>
        /// Gets or sets bolt maximum grip length coefficient.
        /// </summary>
        public double BoltMaxGripLengthCoeff { get; set; }

        /// <summary>
        /// Gets or sets anchors load type for SNIP.
        /// </summary>
        public double AnchorsLoadTypeSNIP { get; set; }

        /// <summary>
        /// Gets or sets pry-out coefficient k.
        /// </summary>
        public double CoeffPryOutK { get; set; }

        /// <summary>
        /// The constructor never assigns GammaBt, GammaNp, GammaNc, GammaVcp or GammaVc. They
        /// therefore start at 0.0 until a caller sets them.
        /// </summary>
        public double GammaBt { get; set; }

        public double GammaNp { get; set; }

        public double GammaNc { get; set; }

        public double GammaVcp { get; set; }

        public double GammaVc { get; set; }

        /// <summary>
        /// Gets or sets the distance of fatigue calculation section from the welds corner.
        /// </summary>
        public double FatigueSectionOffset { get; set; }

        /// <summary>
        /// Gets or sets the clash check between weld part and tube corner.
        /// </summary>
        public bool PlateWeldClashCheck { get; set; }

        /// <summary>
        /// Gets or sets minimum size of generated finite elements.
        /// </summary>
        public double MinSize { get; set; }

        /// <summary>
        /// Gets or sets maximum size of generated finite elements.
        /// </summary>
        public double MaxSize { get; set; }

        /// <summary>
        /// Gets or sets number of generated finite element in each edge of member.
        /// </summary>
        public int NumElement { get; set; }

        /// <summary>
        /// Gets or sets size refinement.
        /// </summary>
        public double SizeRefinement { get; set; }

        /// <summary>
        /// Gets or sets stiffness area bolts coefficient.
        /// </summary>
        public double PlateThicknessBoltCoeff { get; set; }

        /// <summary>
        /// Gets or sets stiffness area welds coefficient.
        /// </summary>
        public double PlateThicknessWeldCoeff { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether bolt tension limit is decreased
        /// </summary>
        [Obsolete]
        public bool BoltTensionLimitDecreased { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether new element shear is applied
        /// </summary>
        public bool ShearGapElement { get; set; }

        /// <summary>
        /// Gets or sets  coefficient of combined stiffnesess for bolts
        /// </summary>
        [Obsolete]
        public double BoltStiffnessCoefficientAxial { get; set; }

        /// <summary>
        /// Gets or sets  coefficient of combined stiffnesess for bolts
        /// </summary>
        [Obsolete]
        public double BoltStiffnessCoefficientShear { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether alteranative approach for stiffness calculating
        /// </summary>
        [Obsolete]
        public bool StiffCoeffAlternative { get; set; }

        /// <summary>
        /// Gets or sets coefficient C1 for stiffness alternative computation [-]
        /// </summary>
        [Obsolete]
        public double StiffCoeffC1 { get; set; }

        /// <summary>
        /// Gets or sets divison coefficient C2 for stiffness [-]
        /// </summary>
        [Obsolete]
        public double StiffCoeffC2 { get; set; }

        /// <summary>
        /// Gets or sets shear gap size
        /// </summary>
        public double ShearGapSize { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether linear buckling analysis is applied
        /// </summary>
        [Obsolete]
        public bool BucklingAnalysis { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether deformation capacity calculation is activated.
        /// </summary>
        public bool DeformationCapacity { get; set; }

        /// <summary>
        /// Gets or sets ED&M plate capacity multiply coefficient.
        /// </summary>
        public double Multiply { get; set; }

        /// <summary>
        /// Gets or sets number of discretization parts.
        /// </summary>
        public int Nep { get; set; }

        /// <summary>
        /// Gets or sets a value indicating wether apply General diagram for plates.
        /// </summary>
        public bool ApplyGeneralDiagram { get; set; }

        /// <summary>
        /// Gets or sets tension stiffness in shaft form of bolt
        /// </summary>
        public double Kt { get; set; }

        /// <summary>
        /// Gets or sets limit tension force for strength check
        /// </summary>
        public double Flt { get; set; }

        /// <summary>
        /// Gets or sets tension stiffness in nut form of bolt
        /// </summary>
        public double Ktn { get; set; }

        /// <summary>
        /// Gets or sets shear stiffness in shaft form of bolt
        /// </summary>
        public double Ks { get; set; }

        /// <summary>
        /// Gets or sets limit shear force for strength check
        /// </summary>
        public double Fls { get; set; }

        /// <summary>
        /// Gets or sets shear stiffness in nut form of bolt
        /// </summary>
        public double Ksn { get; set; }

        /// <summary>
        /// Gets or sets number of generated finite element in each edge of rhs member.
        /// </summary>
        public int NumElementRhs { get; set; }

        /// <summary>
        /// Gets or sets number of generated finite element in each edge of plate member.
        /// </summary>
        public int NumElementPlate { get; set; }
        /// <summary>
        /// The constructor never assigns this flag, so it starts as false.
        /// </summary>
        public bool ReinforcedConcretePad { get; set; }
    }
}
