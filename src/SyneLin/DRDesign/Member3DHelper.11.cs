/*
 * Builds concrete stress–strain diagrams for a 3D member model and links a data object to one of
 * the model's groups. CreateConcreteDiagram sends SLS combinations to CreateSlsDiagram and every
 * other combination type to CreateUlsDiagram, settling the diagram type and epsC1 first. Both
 * builders take a diagram from the model's DiagramProvider and set the combination type, the Id
 * and the stress point count on it. They then fill stiffness and strength values from the Eurocode
 * or ACI material and concrete setup. Optional overrides are applied only when they are nonzero,
 * so a zero argument keeps the provider's value. AttachToModelGroup does not depend on the diagram
 * methods.
 */
using System.Linq;
using System.Xml.Serialization;
using CI.Analysis;
using CI.Analysis.Args.Calcs;
using CI.Analysis.Args.Calcs.Geo;
using CI.Analysis.Args.Calcs.Prestress;
using CI.Analysis.Args.Calcs.Reinf;
using CI.Analysis.Args.Load;
using CI.AnalysisModel;
using CI.AnalysisModel.ApplicationLogs;
using CI.Calculations.Prestress;
using CI.Common.Control;
using CI.Common.Document.Load;
using CI.Common.Utilities;
using CI.Common.Xml.Readers;
using CI.DataStructures;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Math;
using GALVENO.Services.Setup.Concrete.ACI;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.Services.Setup.Load.ACI;
using GALVENO.Services.Setup.Reinf.ACI;
using GALVENO.Services.Setup.Reinf.Ec2;
using GALVENO.Services.Setup.Reinf.IS456;
using GALVENO.Services.Setup.Reinf.MC2010;
using GALVENO.Services.Setup.Reinf.RCM;
using GALVENO.StructModel.Libraries.Material;
using CI.StructuralElements.Enums;
using CI.StructuralElements.Structs.Material;
using SYNELIN.DRDesign.Calculations.ReadingModel;
using SYNELIN.DRDesign.Calculations.Results;
using SYNELIN.DRDesign.StirrupReinf;
using SyneLin.DRDesignDRModel2DClearSript;
using File = CI.Common.Document.Load.File;

namespace SyneLin.DRDesign
{
    public static partial class Member3DHelper
    {
        /// <summary>
        /// Entry point that reads every diagram setting from matArgs. The tensile points are
        /// converted with PolylineHelper.ToPolygon2D before they are passed on, and
        /// CreateUlsDiagram uses them only when there are at least two.
        /// </summary>
        internal static MaterialDiagram CreateConcreteDiagram(IScriptExecutionContext context, IDRModel3D model, DRMaterial concreteMat, CombinationType combinationType, IConcreteMaterialDiagramParam matArgs,
            bool avtoDiagram)
        {
            // Only SLS takes this branch. Any other combination type, including ULS, falls through
            // to the ULS builder.
            if (combinationType == CombinationType.SLS)
            {
                return CreateSlsDiagram(context, model, concreteMat, combinationType, matArgs.Crack,
                    matArgs.CreepFactor, matArgs.CrackPatternType,
                    matArgs.SigmaConcLimitAn, matArgs.SigmaConcLimitYoung,
                    matArgs.StressPointsCount);
            }
            // epsC1 is picked from the diagram type given in matArgs, and picked again when
            // avtoDiagram overrides the type, so it always matches the final type.
            var epsC1 = matArgs.DiagramType == ConcDiagramType.Bilinear ? matArgs.EpsC1Bilinear : matArgs.EpsC1Parabolic;
            var epsCu1 = matArgs.EpsCu1;
            var diagramType = matArgs.DiagramType;
            // With avtoDiagram set, GetConcreteDiagramType chooses the type from the material and
            // matArgs.DiagramType is ignored. epsCu1 is not picked again because it has a single
            // value for both types.
            if (avtoDiagram)
            {
                diagramType = GetConcreteDiagramType(concreteMat);
                epsC1 = diagramType == ConcDiagramType.Bilinear ? matArgs.EpsC1Bilinear : matArgs.EpsC1Parabolic;
            }

            return CreateUlsDiagram(context, model, concreteMat, combinationType, diagramType,
                matArgs.IsLimitConcreteTensionStress,
                matArgs.StrainConcCompression, matArgs.StrainConcCompressionInflection, matArgs.StrainConcCompressionPeakParabola,
                matArgs.TensionCurve, PolylineHelper.ToPolygon2D(matArgs.ConcreteTensilePoints, false),
                matArgs.CrackPatternType,
                matArgs.SigmaConcTension, matArgs.SigmaConcLimitAn, matArgs.SigmaConcLimitYoung,
                epsC1, epsCu1,
                matArgs.StressPointsCount);
        }

        /// <summary>
        /// Fills a ULS diagram from the provider in three stages: values common to all codes, then
        /// code-specific strengths and strains, then user overrides. Materials that are neither Ec2
        /// nor ACI skip the middle stage and keep the provider's strengths.
        /// </summary>
        internal static MaterialDiagram CreateUlsDiagram(IScriptExecutionContext context, IDRModel3D model,
            DRMaterial concreteMat, CombinationType combinationType,
            ConcDiagramType diagramType,
            bool isLimitConcreteTensionStress,
            double strainConcCompression, double strainConcCompressionInflection, double strainConcCompressionPeakParabola,
            bool tenzCurve, IPolygon2D polylineConcrTens,
            string crackPatternType,
            double sigmaConcTension, double sigmaConcLimitAn, double sigmaConcLimitYoung,
            double epsC1, double epsCu1,
            int stressPointsCount)
        {
            var materialDiagram = model.DiagramProvider.GetUlsDiagram(context, concreteMat) as MaterialDiagramConcreteULS;
            materialDiagram.SetTypeDiagram(combinationType);
            materialDiagram.Id = crackPatternType;
            materialDiagram.SlsStressPointsCount = stressPointsCount;
            // For Eurocode, the design strengths come from GetFcd and GetFctd. These take fctm
            // from the concrete setup and the ULS partial factor gammaC. FcM is taken from the
            // cube strength, and AlphaC from the project setup.
            if (concreteMat is DRMaterialConcreteEc2)
            {
                MaterialDiagramConcreteULSEc2 mdEc2 = materialDiagram as MaterialDiagramConcreteULSEc2;
                DRMaterialConcreteEc2 material = concreteMat as DRMaterialConcreteEc2;
                var concSetup = model.GetConcSetup() as IConcSetupECEN;
                double fctm = concSetup.fctm();
                var gammaC = concSetup.GammaC(CI.Analysis.CombinationType.ULS);
                mdEc2.AlphaC = model.ProjectSetup.AlphaCC;
                mdEc2.Ec = material.E;
                mdEc2.FcM = material.CompressiveStrengthCube;
                mdEc2.FcCalcDesign = material.GetFcd(fctm, gammaC);
                mdEc2.FctCalcDesign = material.GetFctd(fctm, gammaC);
                mdEc2.Fctm = material.Fctm;
                // Only Bilinear and Parabolic write DiagramType and strains, so any other type
                // keeps the provider's values. The bilinear case reads EpsC3 and the parabolic
                // case reads EpsC2. Each is converted with StrainFromPerMille before it is stored
                // as EpsC.
                if (diagramType == ConcDiagramType.Bilinear)
                {
                    mdEc2.DiagramType = ConcrDiagramType.Bilinear;
                    mdEc2.EpsC = Ec2FStatic.StrainFromPerMille(material.EpsC3);
                    mdEc2.EpsC1 = epsC1;
                    mdEc2.EpsCu1 = epsCu1;
                }
                else if (diagramType == ConcDiagramType.Parabolic)
                {
                    mdEc2.DiagramType = ConcrDiagramType.Parabolic;
                    mdEc2.EpsC = Ec2FStatic.StrainFromPerMille(material.EpsC2);
                    mdEc2.EpsC1 = epsC1;
                    mdEc2.EpsCu1 = epsCu1;
                }
            }
            else if (concreteMat is DRMaterialConcreteACI)
            {
                var material = concreteMat as DRMaterialConcreteACI;
                var concSetup = model.GetConcSetup() as IConcSetupACI;
                double phi = concSetup.Phi;
                var aciDiagram = materialDiagram as MaterialDiagramConcreteULSACI;
                aciDiagram.Ec = material.E;
                aciDiagram.Fc = material.CompressiveStrength;
                aciDiagram.Fct = material.Ft;
                aciDiagram.FcCalcDesign = material.CompressiveStrength * phi;
                aciDiagram.FctCalcDesign = material.Ft * phi;
                aciDiagram.EpsC1 = material.EpsC1;
                aciDiagram.Alpha2 = material.Alpha2;
                aciDiagram.Beta1 = material.Beta1;
            }
            // Set unconditionally, unlike the numeric overrides below.
            materialDiagram.IsLimitConcreteTensionStress = isLimitConcreteTensionStress;

            // A value that DoubleUtil.IsZero treats as zero means "not given" and leaves the
            // provider's default in place. As a result, an override of exactly zero cannot be
            // applied through this path.
            if (!DoubleUtil.IsZero(strainConcCompression))
            {
                materialDiagram.StrainConcCompression = strainConcCompression;
            }

            if (!DoubleUtil.IsZero(strainConcCompressionInflection))
            {
                materialDiagram.StrainConcCompressionInflection = strainConcCompressionInflection;
            }

            if (!DoubleUtil.IsZero(strainConcCompressionPeakParabola))
            {
                materialDiagram.StrainConcCompressionPeakParabola = strainConcCompressionPeakParabola;
            }

            materialDiagram.TensileCurve = tenzCurve;
            // A null polyline, or one with fewer than two points, leaves ConcreteTensilePolyline
            // unchanged. Otherwise the points are added to a new Polygon2D, so the diagram gets
            // its own container rather than the caller's polygon instance.
            if (polylineConcrTens != null)
            {
                if (polylineConcrTens.Count >= 2)
                {
                    var pl2D = new Polygon2D();
                    pl2D.AddRange(polylineConcrTens);
                    materialDiagram.ConcreteTensilePolyline = pl2D;
                }
            }

            // This group of three overrides follows the same zero-means-absent rule as the
            // compression strains above.
            if (!DoubleUtil.IsZero(sigmaConcTension))
            {
                materialDiagram.ConcreteSlsTensileStress = sigmaConcTension;
            }

            if (!DoubleUtil.IsZero(sigmaConcLimitAn))
            {
                materialDiagram.ConcreteSlsStress = sigmaConcLimitAn;
            }

            if (!DoubleUtil.IsZero(sigmaConcLimitYoung))
            {
                materialDiagram.ConcreteSlsStressYoungsModulus = sigmaConcLimitYoung;
            }

            return materialDiagram;
        }

        /// <summary>
        /// Fills an SLS diagram from the provider. Crack and CreepFactor are always written, even
        /// when they are zero. Unlike the ULS builder, this one sets no diagram type, strain limits
        /// or tension curve.
        /// </summary>
        internal static MaterialDiagram CreateSlsDiagram(IScriptExecutionContext context, IDRModel3D model,
            DRMaterial concreteMat, CombinationType combinationType, double crack,
            double creepFactor,
            string crackPatternType,
            double sigmaConcLimitAn, double sigmaConcLimitYoung,
            int stressPointsCount)
        {
            var materialDiagram = model.DiagramProvider.GetSlsDiagram(context, concreteMat) as MaterialDiagramConcreteSLS;
            materialDiagram.SetTypeDiagram(combinationType);
            materialDiagram.Id = crackPatternType;
            materialDiagram.Crack = crack;
            materialDiagram.CreepFactor = creepFactor;
            materialDiagram.SlsStressPointsCount = stressPointsCount;

            if (concreteMat is DRMaterialConcreteEc2)
            {
                DRMaterialConcreteEc2 material = concreteMat as DRMaterialConcreteEc2;
                // The design compressive strength uses the ULS partial factor, the same as in
                // CreateUlsDiagram. Fc here comes from CompressiveStrength, not from the cube
                // strength.
                var concSetup = model.GetConcSetup() as IConcSetupECEN;
                double fctm = concSetup.fctm();
                var gammaC = concSetup.GammaC(CI.Analysis.CombinationType.ULS);
                materialDiagram.Ec = material.E;
                materialDiagram.Fc = material.CompressiveStrength;
                materialDiagram.Fctm = material.Fctm;
                materialDiagram.FcCalcDesign = material.GetFcd(fctm, gammaC);
            }
            else if (concreteMat is DRMaterialConcreteACI)
            {
                // For ACI, the diagram's Fctm field receives the material's Ft. FcCalcDesign is
                // CompressiveStrength scaled by Phi.
                var material = concreteMat as DRMaterialConcreteACI;
                var concSetup = model.GetConcSetup() as IConcSetupACI;
                double phi = concSetup.Phi;
                materialDiagram.Ec = material.E;
                materialDiagram.Fc = material.CompressiveStrength;
                materialDiagram.Fctm = material.Ft;
                materialDiagram.FcCalcDesign = material.CompressiveStrength * phi;
            }

            // Only these two stress overrides exist for SLS, and each is applied only when
            // nonzero.
            if (!DoubleUtil.IsZero(sigmaConcLimitAn))
            {
                materialDiagram.ConcreteSlsStress = sigmaConcLimitAn;
            }
            if (!DoubleUtil.IsZero(sigmaConcLimitYoung))
            {
                materialDiagram.ConcreteSlsStressYoungsModulus = sigmaConcLimitYoung;
            }
            return materialDiagram;
        }


        /// <summary>
        /// Finds the group matching the first DR calc case and passes dataBase to its
        /// UpdateDocument. Nothing happens when there are no calc cases, when no group matches, or
        /// when dataBase is null.
        /// </summary>
        internal static void AttachToModelGroup(IDRModel3D model, object dataBase)
        {
            var filter = new CalcCaseModelFilter();
            filter.CalcCase = model.DRCalcCases().FirstOrDefault();
            if (filter.CalcCase != null)
            {
                // FirstOrDefault means only the first group accepted by HasMatchingModel is
                // updated, even if several groups match.
                var groupLoad = model.GetModel3D().Groups.FirstOrDefault(filter.HasMatchingModel);
                if (groupLoad != null && dataBase != null)
                {
                    groupLoad.UpdateDocument(dataBase);
                }
            }
        }
    }

}
