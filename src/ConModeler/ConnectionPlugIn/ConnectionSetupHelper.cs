/*
 * Copies the connection's analysis settings and header data into the mesh setup of an analysis
 * model before it is run. SetMeshData first transfers the code-independent mesh, material, weld
 * and bolt values, then calls SetCodevalues, which casts the steel setup to the interface of the
 * chosen design code and writes that code's safety and reduction factors. The last three values
 * are written after the code-specific ones. Callers must pass a connection setup whose SteelSetup
 * matches the header's design code.
 */
using AnalysisModel;
using CI.Common;
using GALVENO.Services.Setup.Steel.FIR;
using SyneLin.OpenModel.Connection;
using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn
{
    public static class ConnectionSetupHelper
    {
        /// <summary>
        /// Extension method on IAnalysisModel; every value goes into analysisModel.MeshSetupData.
        /// </summary>
        public static void SetMeshData(this IAnalysisModel analysisModel, IConnectionSetup connectionSetup, ConnectionDataContract connectionWsData)
        {
            // Element size and minimum size both take the setup's MinSize.
            analysisModel.MeshSetupData.ElementSize = connectionSetup.MinSize;
            analysisModel.MeshSetupData.MinSize = connectionSetup.MinSize;
            analysisModel.MeshSetupData.MaxSize = connectionSetup.MaxSize;
            analysisModel.MeshSetupData.NumEdgeElement = connectionSetup.NumElement;
            analysisModel.MeshSetupData.NumEdgeElementRhs = connectionSetup.NumElementRhs;
            analysisModel.MeshSetupData.NumEdgeElementPlate = connectionSetup.NumElementPlate;
            // A non-positive plastic strain limit is replaced: 0 becomes 1E-5, while 0.05 is
            // passed through unchanged.
            analysisModel.MeshSetupData.LimitStrain = connectionSetup.LimitPlasticStrain > 0 ? connectionSetup.LimitPlasticStrain : 1E-5;
            analysisModel.MeshSetupData.StopAtLimitStrain = connectionSetup.StopAtLimitStrain;
            analysisModel.MeshSetupData.AnchorLengthForStiffness = connectionSetup.AnchorLengthForStiffness;
            analysisModel.MeshSetupData.NumberIterations = connectionSetup.NumberIterations;
            analysisModel.MeshSetupData.Mdiv = connectionSetup.Mdiv;
            // Bore holes are always added, whatever the setup says.
            analysisModel.MeshSetupData.AddBoreHoles = true;
            analysisModel.MeshSetupData.SizeRefinement = connectionSetup.SizeRefinement;
            analysisModel.MeshSetupData.PlateThicknessBoltCoeff = connectionSetup.PlateThicknessBoltCoeff;
            analysisModel.MeshSetupData.PlateThicknessWeldCoeff = connectionSetup.PlateThicknessWeldCoeff;
            analysisModel.MeshSetupData.ShearGapSize = connectionSetup.ShearGapSize;
            analysisModel.MeshSetupData.BaseMetal = connectionSetup.BaseMetalCapacity;
            analysisModel.MeshSetupData.RigidBP = connectionSetup.RigidBP;
            analysisModel.MeshSetupData.LimitDeformationCheck = connectionSetup.LimitDeformationCheck;
            analysisModel.MeshSetupData.AnalysisGNL = connectionSetup.AnalysisGNL;
            analysisModel.MeshSetupData.AnalysisAllGNL = connectionSetup.AnalysisAllGNL;
            analysisModel.MeshSetupData.ApplyGeneralDiagram = connectionSetup.ApplyGeneralDiagram;
            analysisModel.MeshSetupData.Kt = connectionSetup.Kt;
            analysisModel.MeshSetupData.Ktn = connectionSetup.Ktn;
            analysisModel.MeshSetupData.Flt = connectionSetup.Flt;
            analysisModel.MeshSetupData.Ks = connectionSetup.Ks;
            analysisModel.MeshSetupData.Ksn = connectionSetup.Ksn;
            analysisModel.MeshSetupData.Fls = connectionSetup.Fls;
            // Analysis check, design code and fire design mode are stored as their integer enum
            // values.
            analysisModel.MeshSetupData.AnalysisCheck = (int)connectionWsData.HeaderData.AnalysisCheck;
            analysisModel.MeshSetupData.DesignCode = (int)connectionWsData.HeaderData.DesignCode;
            analysisModel.MeshSetupData.FireDesignMode = (int)connectionWsData?.HeaderData?.FdCalcMode;
            // The design subcode is written only for AISC; for other codes the mesh setup keeps
            // whatever subcode it already had.
            if (connectionWsData.HeaderData.DesignCode == CodeType.AISC)
            {
                analysisModel.MeshSetupData.DesignSubcode = (int)connectionWsData.HeaderData.GetAISCData().DesignSubcode;
            }

            // Plastic weld elements are applied only when weld evaluation is ePlasticRedistribution.
            analysisModel.MeshSetupData.ApplyPlasticWeldElements = connectionSetup.WeldEvaluationData == WeldEvaluation.ePlasticRedistribution;
            analysisModel.MeshSetupData.WeldEccFactor = connectionSetup.WeldEccFactor;
            analysisModel.MeshSetupData.WeldEpsFactor = connectionSetup.WeldEpsFactor;
            analysisModel.MeshSetupData.FrictionCoefficientPbolt = connectionSetup.FrictionCoefficientPbolt;
            analysisModel.MeshSetupData.FactorPreloadBolt = connectionSetup.FactorPreloadBolt;
            analysisModel.MeshSetupData.RhsDivision = connectionSetup.DivisionRectangularTubes;
            analysisModel.MeshSetupData.WeldRefFactor = connectionSetup.WeldRefFactor;
            analysisModel.MeshSetupData.DecreasingFtrd = connectionSetup.DecreasingFtrd;
            // The code-specific factors are written between the common values and Multiply, Nep
            // and GammaM3.
            SetCodevalues(analysisModel.MeshSetupData, connectionSetup, connectionWsData.HeaderData);

            analysisModel.MeshSetupData.Multiply = connectionSetup.Multiply;
            analysisModel.MeshSetupData.Nep = connectionSetup.Nep;
            analysisModel.MeshSetupData.SafeFactorGammaM3EN = connectionSetup.GammaM3;
            
        }

        /// <summary>
        /// Chooses one branch by design code. Each branch casts with "as", so if SteelSetup does
        /// not implement that code's interface the cast yields null and the first member access
        /// throws.
        /// </summary>
        private static void SetCodevalues(IMeshSetup meshSetup, IConnectionSetup connectionSetup,ConnectionHeaderData headerData)
        {
           
            if (headerData.DesignCode == CodeType.AUS)
            {
                var setup = connectionSetup.SteelSetup as GALVENO.Services.Setup.Steel.AUS.ISteelSetupAUS;
                meshSetup.FilletWelds = setup.Weld_Fiw;     
            }
            else if (headerData.DesignCode == CodeType.CAN)
            {
                var setup = connectionSetup.SteelSetup as GALVENO.Services.Setup.Steel.Canada.ISteelSetupCanada;
                meshSetup.FilletWelds = setup.Weld_Fiw;
            }
            else if (headerData.DesignCode == CodeType.AISC)
            {
                var setup = connectionSetup.SteelSetup as GALVENO.Services.Setup.Steel.American.ISteelSetupAISC;
                // AISC tension and shear reduction factors are written for both LRFD and ASD.
                meshSetup.ReductionFactorTension = setup.ReductionFactorTension;
                meshSetup.ReductionFactorShear = setup.ReductionFactorShear;

                // LRFD takes the Phi factors as they are; a subcode that is neither LRFD nor ASD
                // leaves welds and bolt factors untouched.
                if (headerData.GetAISCData().DesignSubcode.IsLRFD())
                {
                    meshSetup.FilletWelds = setup.FilletWelds_Phi;
                    meshSetup.BoltSlipResSafeFactor_Aisc = setup.BoltSlipRes_Phi;
                    meshSetup.BoltTensileShearSafeFactorAisc = setup.BoltTensileShear_Phi;
                    meshSetup.BoltBearingSafeFactorAisc = setup.BoltBearing_Phi;
                }
                else if (headerData.GetAISCData().DesignSubcode.IsASD())
                {
                    // based on description in filet weld class 1/setup
                    meshSetup.FilletWelds = 1 / setup.FilletWelds_Omega;
                    // Unlike fillet welds, the ASD bolt factors are passed as the Omega values
                    // themselves, without taking the reciprocal.
                    meshSetup.BoltSlipResSafeFactor_Aisc = setup.BoltSlipRes_Omega;
                    meshSetup.BoltTensileShearSafeFactorAisc = setup.BoltTensileShear_Omega;
                    meshSetup.BoltBearingSafeFactorAisc = setup.BoltBearing_Omega;
                }
            }
            else if (headerData.DesignCode == CodeType.RUS)
            {
                var setup = connectionSetup.SteelSetup as GALVENO.Services.Setup.Steel.RUS.ISteelSetupRUS;
                meshSetup.FilletWelds = setup.Weld_Fiw;
                // Welding type and preloaded-bolt load type are stored as integer enum values.
                meshSetup.WeldingType = (int)connectionSetup.WeldingTypeSNIP;
                meshSetup.PboltLoadType = (int)connectionSetup.PreloadedBoltsLoadTypeSNIP;
            }
            else if (headerData.DesignCode == CodeType.BRA)
            {
                // For BRA the setup is cast but no mesh value is written.
                var setup = connectionSetup.SteelSetup as GALVENO.Services.Setup.Steel.BRA.ISteelSetupBRA;
            }
            else if (headerData.DesignCode == CodeType.IND)
            {
                var setup = connectionSetup.SteelSetup as GALVENO.Services.Setup.Steel.IND.ISteelSetupIND;
                meshSetup.ServiceFactor_Mb = setup.Bolt_GammaMb;
                meshSetup.ServiceFactor_Mf = setup.Bolt_GammaMf;
                meshSetup.ServiceFactor_M0 = setup.GammaM0;
            }
            else if (headerData.DesignCode != CodeType.TUR)
            {
                // Reached by every design code not matched above except TUR, which writes nothing;
                // such codes therefore need a SteelSetup implementing ISteelSetupECEN.
                var setup = connectionSetup.SteelSetup as GALVENO.Services.Setup.Steel.ECEN.ISteelSetupECEN;
                // Fillet welds take the reciprocal of GammaM2 while SafeFactor keeps it as is,
                // e.g. GammaM2 1.25 gives FilletWelds 0.8 and SafeFactor 1.25.
                meshSetup.FilletWelds = 1 / setup.GammaM2;
                meshSetup.SafeFactor = setup.GammaM2;
                meshSetup.SafeFactorFireGammaMfi = setup.GammaMfi;
                meshSetup.SafeFactorHtGammaMu = setup.GammaMu;
                meshSetup.ApplyBetapBoltShearResistance = connectionSetup.ApplyBetapInfluence;
            }
        }
    }
}
