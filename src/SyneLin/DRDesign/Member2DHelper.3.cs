/*
 * Turns design parameter objects into the analysis objects for a 2D model. CreateCombinationCase
 * sorts a combination into SLS or ULS and keeps the model's physical parameters of that type. It
 * wraps them in a group made by the model's 2D factory and returns a combination calc case that
 * carries the combination's identity and limit state. CreateMaterialDiagram sends a material to
 * the SLS or ULS diagram builder, unpacking the concrete diagram parameter object into separate
 * arguments. Both methods need model.Factory to implement IDRModelFactory2D.
 */
using CI.Analysis;
using SyneLin.DRDesignDRModel2DClearSript;
using GALVENO.StructModel.Libraries.Material;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesign
{
    public static partial class Member2DHelper
    {
        /// <summary>
        /// The combination type decides which physical parameters go into the case. The Guid, name,
        /// description and limit state are copied from combinationParam, so the case can be matched
        /// back to it.
        /// </summary>
        internal static DRCalcCase2D CreateCombinationCase(IScriptExecutionContext scriptExecutionContext, IDRModel2D model, ICombinationParam combinationParam)
        {
            DRCalcCase2D calcCase;
            // Any combination that IsSLS does not report as SLS is treated as ULS.
            var combinationType = combinationParam.IsSLS() ? CombinationType.SLS : CombinationType.ULS;

            var memberParts = model.Analysis.MemberParts;

            foreach (var memberPart in memberParts.Where(mp => mp.Member is DRMember2D))
            {
                if (model.PhysicalParameters.OfType<MaterialDiagram>().Any(md => md.CombinationType == combinationType && md.IsTarget((DRMember2D)memberPart.Member)))
                {
                    continue;
                }
            }
            foreach (var memberPart in model.Analysis.MemberParts.Where(mp => mp.Member is DRMember2D))
            {
                if (model.PhysicalParameters.OfType<MaterialDiagram>().Any(md => md.CombinationType == combinationType && md.IsTarget((DRMember2D)memberPart.Member)))
                {
                    continue;
                }
            }
            foreach (var reinforcement2D in model.Analysis.Reinforcements)
            {
                if (model.PhysicalParameters.OfType<MaterialDiagram>().Any(md => md.CombinationType == combinationType && md.IsTarget(reinforcement2D)))
                {
                    continue;
                }
            }
            foreach (var tendon2D in model.Analysis.Tendons)
            {
                if (model.PhysicalParameters.OfType<MaterialDiagram>().Any(md => md.CombinationType == combinationType && md.IsTarget(tendon2D)))
                {
                    continue;
                }
            }

            // This query is deferred and is enumerated again by CreateGroup and by ToList below.
            // Both see only parameters whose CombinationType matches. For example, an SLS
            // combination leaves out ULS material diagrams.
            var physicalParameters = model.PhysicalParameters.Where(pp => pp.CombinationType == combinationType);
            if (physicalParameters != null)
            {
                physicalParameters.Any();
            }

            // The group is built from the filtered parameters and becomes the case's group in the
            // CreateDRCalcCase2D call.
            var model2DGroup = (model.Factory as IDRModelFactory2D).CreateGroup(scriptExecutionContext, physicalParameters);
            if (combinationParam != null)
            {
                // Adds the combination itself to the group, next to the filtered physical
                // parameters.
                model2DGroup.AddPhysicalData(combinationParam);
            }
            // The factory result is cast to DRCalcCase2D, and the properties below are set on it
            // directly.
            calcCase = (model.Factory as IDRModelFactory2D).CreateDRCalcCase2D(scriptExecutionContext, combinationParam.Name, physicalParameters.ToList(), model2DGroup) as DRCalcCase2D;
            calcCase.Guid = combinationParam.Guid;
            calcCase.CombinationType = combinationType;
            calcCase.Description = combinationParam.Description;
            // Note gets the same description text as Description.
            calcCase.Note = combinationParam.Description;
            // Marks the case as a combination with standard load-case input, not a single load
            // case.
            calcCase.CalcCaseType = CalcCaseType.Combination;
            calcCase.LoadInputType = LoadInputType.LoadCaseStandard;
            calcCase.LimitState = combinationParam.LimitState;
            return calcCase;
        }
        /// <summary>
        /// Picks the SLS or ULS builder from combinationType and reads the concrete parameter
        /// object only through its accessor methods.
        /// </summary>
        internal static MaterialDiagram CreateMaterialDiagram(IScriptExecutionContext scriptExecutionContext, IDRModel2D model, DRMaterial material, CombinationType combinationType, IConcreteMaterialDiagramParam concreteMaterialDiagramParam, bool compareIC工学会標準2023)
        {
            switch (combinationType)
            {
                case CombinationType.SLS:
                    {
                        // The SLS builder gets only fatigue, nonlinearity, creep, shrinkage,
                        // relaxation and steel relaxation settings. Diagram type, buckling checks
                        // and gammaMc are not read on this path.
                        var cMD = CreateSLSMaterialDiagram(scriptExecutionContext, model, material, combinationType,
                            concreteMaterialDiagramParam.ConcreteFatigueCheck(),
                            concreteMaterialDiagramParam.ConcreteNonlinearType(),
                            concreteMaterialDiagramParam.ConcreteCreep(),
                            concreteMaterialDiagramParam.ConcreteShrinkage(),
                            concreteMaterialDiagramParam.ConcreteRelaxation(),
                            concreteMaterialDiagramParam.SteelRelaxationParam());
                        return cMD;
                    }
                case CombinationType.ULS:
                // Every combination type other than SLS falls through to the ULS builder.
                default:
                    {
                        // One argument slot holds different constants. It gets the local buckling
                        // constant when the parameter's diagram type is the enum default, and the
                        // bilinear ratio otherwise.
                        double localBucklingConstant = concreteMaterialDiagramParam.ConcreteDiagramType() == default(ConcDiagramType) ?
                            concreteMaterialDiagramParam.LocalBucklingConstant() : concreteMaterialDiagramParam.BilinearRatio();

                        // The value from ReverseGammaMc is passed unchanged as the gammaMc
                        // argument.
                        double gammaMc = concreteMaterialDiagramParam.ReverseGammaMc();

                        ConcDiagramType diagramType = concreteMaterialDiagramParam.ConcreteDiagramType();

                        // When the flag is set, GetConcreteDiagramType on the material replaces
                        // the parameter's diagram type. The constant chosen above still follows
                        // the parameter's own diagram type, not this replacement.
                        if (compareIC工学会標準2023)
                        {
                            diagramType = GetConcreteDiagramType(material);
                        }

                        // A null rebar-buckling setting is passed as false; the other settings are
                        // passed straight from the parameter object.
                        return CreateULSMaterialDiagram(scriptExecutionContext, model, material, combinationType, diagramType,
                            concreteMaterialDiagramParam.SteelDiagramType(),
                            concreteMaterialDiagramParam.DesignMainBarEsType(),
                            concreteMaterialDiagramParam.CheckBuckling(),
                            concreteMaterialDiagramParam.CheckCrushing(),
                            concreteMaterialDiagramParam.CheckBond(),
                            concreteMaterialDiagramParam.CheckRebarBuckling().GetValueOrDefault(false),
                            concreteMaterialDiagramParam.ConcreteCreep(),
                            concreteMaterialDiagramParam.EEffect(),
                            concreteMaterialDiagramParam.ConcreteShrinkage(),
                            concreteMaterialDiagramParam.ConcreteRelaxation(),
                            localBucklingConstant, gammaMc,
                            concreteMaterialDiagramParam.SteelRelaxationParam());
                    }
            }
        }

    }
}
