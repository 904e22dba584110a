/*
 * Configures nonlinear analysis and meshing on a structural analysis model. DispatchSubCases first
 * runs the model's load routines, then builds one nonlinear parameter set per requested sub case
 * from the setup, applies it to the model's calculation, and optionally attaches load steps. The
 * instance methods act on the shared _analysisModelK2 using values from _analysisSolverInput: they
 * apply a single-step nonlinear setting, set up sheet or layer meshes with reinforcement, and set
 * load-history thresholds.
 */
using SyneLin.DRDesign;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        internal static void DispatchSubCases(IList<SubCaseType> subCaseTypes,
            bool isStabilityAnalysis, IAnalysisModel analysisModel, DRDAnalysisModelSetup setup)
        {
            // Loads are processed once, before the loop, so this runs even when subCaseTypes is
            // empty.
            analysisModel.Calculation.doallLoad();
            analysisModel.Loading.Generate_special_loads();

            // Each entry is handled independently, so a repeated sub case applies its settings
            // again. Values other than the three checked are ignored.
            foreach (var subCaseType in subCaseTypes)
            {
                if (subCaseType == SubCaseType.Cracking)
                {
                    CreateNonLinearAnalysisSteps(
                        SubCaseType.Cracking,
                        setup.NumberOfIterationForCracking,
                        false,
                        setup.SofteningFactorForCracking,
                        setup.SofteningFactorForCrushing,
                        isStabilityAnalysis,
                        analysisModel,
                        setup);
                }

                // Yielding takes the temperature-labelled softening factors, while Crushing takes
                // its own in-crushing pair.
                if (subCaseType == SubCaseType.Yielding)
                {
                    CreateNonLinearAnalysisSteps(
                        SubCaseType.Yielding,
                        setup.NumberOfIterationForYielding,
                        false,
                        setup.SofteningFactorForCrackingTemperature,
                        setup.SofteningFactorForCrushingTemperature,
                        isStabilityAnalysis,
                        analysisModel,
                        setup);
                }
                if (subCaseType == SubCaseType.Crushing)
                {
                    CreateNonLinearAnalysisSteps(
                        SubCaseType.Crushing,
                        setup.NumberOfIterationForCrushing,
                        false,
                        setup.SofteningFactorForCrackingInCrushing,
                        setup.SofteningFactorForCrushingInCrushing,
                        isStabilityAnalysis,
                        analysisModel,
                        setup);
                }
            }
        }

        /// <summary>
        /// Packs the sub case's iteration limit and two concrete softening factors, together with
        /// fixed values, into an Nlparm6 and hands it to the model's calculation. When the setup
        /// asks for it, the method then builds matching load steps.
        /// </summary>
        private static void CreateNonLinearAnalysisSteps(SubCaseType subCaseType, int limit, bool unloadingAllowed,
            double softeningFactorConcreteE1, double softeningFactorConcreteE2, bool isStabilityAnalysis,
            IAnalysisModel analysisModel, DRDAnalysisModelSetup setup)
        {
            Nlparm6 nonLinAna = new Nlparm6();
            nonLinAna.SetAnalType(GetAnalysisType(subCaseType));
            nonLinAna.SetNumSteps(limit);
            nonLinAna.SetSoftenMaterial(true);
            nonLinAna.SetMaterno(setup.AnalysisModelNonLinMaterial);
            nonLinAna.SetUnlAn(unloadingAllowed);
            nonLinAna.SetYieldR(0.0001);
            nonLinAna.SetE1Red(1);
            nonLinAna.SetRedCurve(setup.AnalysisModelParameterCurveLocation);
            nonLinAna.SetRCuCurve(setup.AnalysisModelParameterCurveNumber);
            nonLinAna.SetYGRed(softeningFactorConcreteE1);
            nonLinAna.SetYGRedU(softeningFactorConcreteE2);
            // The CmMax option is on only for a stability analysis with CmMax enabled in the
            // setup. For example, stability true with setup false gives false.
            nonLinAna.SetCmMax(isStabilityAnalysis && setup.IsCmMaxEnabled);
            analysisModel.Calculation.Setting_of_calculation(nonLinAna);

            // Without solve steps, only the nonlinear parameters above are applied and no
            // load-step settings are sent.
            if (!setup.UseSolveSteps) return;
            LSteps analysisSteps = new LSteps();
            analysisSteps.SetAnalType(GetAnalysisType(subCaseType));
            // The step list is cleared first so it holds only the steps returned by GetSolveSteps
            // for this sub case.
            analysisSteps.CLearSSteps();
            foreach (double fStep in GetSolveSteps(subCaseType, setup))
            {
                bool visble = analysisSteps.SetSolveStepAskQ(fStep);
            }

            analysisModel.Loading.Ls_settings(analysisSteps);
        }


        /// <summary>
        /// Instance counterpart of the parameter setup, with no softening factors and a fixed
        /// single step. It reads from _analysisSolverInput and writes to _analysisModelK2 instead
        /// of taking them as arguments.
        /// </summary>
        private void EditAnalysisStepsForNonLinAna(int numberOfLoadSteps)
        {
            Nlparm6 nonLinAna = new Nlparm6();
            nonLinAna.SetAnalType(numberOfLoadSteps);
            nonLinAna.SetSoftenMaterial(true);
            nonLinAna.SetNumSteps(1);
            nonLinAna.SetMaterno(_analysisSolverInput.AnalysisModelNonLinMaterial);
            nonLinAna.SetUnlAn(false);
            nonLinAna.SetYieldR(0.0001);
            nonLinAna.SetE1Red(1);
            nonLinAna.SetRedCurve(_analysisSolverInput.AnalysisModelParameterCurveLocation);
            nonLinAna.SetRCuCurve(_analysisSolverInput.AnalysisModelParameterCurveNumber);
            nonLinAna.SetCmMax(false);
            _analysisModelK2.Calculation.Setting_of_calculation(nonLinAna);
        }

        /// <summary>
        /// Sets the sheet mesh flags from the solver input, sizes the grid from the largest
        /// nonStiff value, and creates reinforcement once per reinforcmentOrder entry.
        /// </summary>
        private void RefineMeshForRebarsUsingPosesailasSheet(IDictionary<MemberPart2D, int> reinforcmentOrder, IDictionary<MemberPart2D,double> nonStiff )
        {

            _analysisModelK2.SheetMesh.set_mesh_with_photo_Rebars(_analysisSolverInput.IsReinforcementMeshed);
            _analysisModelK2.SheetMesh.set_mesh_with_hard_rebars(_analysisSolverInput.MeshWithHardRebars);
            _analysisModelK2.SheetMesh.set_mesh_without_rebars(_analysisSolverInput.MeshWithoutRebars);
            _analysisModelK2.SheetMesh.set_mesh_without_internal(_analysisSolverInput.MeshWithoutInternal);
            // Enumerable.Max throws InvalidOperationException when nonStiff is empty.
            var length = nonStiff.Max(l => l.Value);
            // The grid is twice the largest value: a maximum of 0.25 gives a grid of 0.5.
            _analysisModelK2.SheetMesh.set_grid(2 * length);
            // Only the integer values are passed, in the dictionary's enumeration order, and the
            // MemberPart2D keys are not used.
            foreach (var direcion in reinforcmentOrder)
            {
                _analysisModelK2.SheetMesh.Reinforcement.create_reinf_for_structures(direcion.Value);
            }
        }

        /// <summary>
        /// Same sequence for the layer mesh, with plate, wall and shell cut points added. The wall
        /// cut points come from the numberofMeshPatches2D argument, not the solver input.
        /// </summary>
        private void RefineMeshForRebarsUsingLayers(IDictionary<MemberPart2D, int> reinforcmentOrder, IDictionary<MemberPart2D, double> nonStiff, int numberofMeshPatches2D)
        {
            _analysisModelK2.LayerMesh.set_mesh_with_photo_Rebars(_analysisSolverInput.IsLayerReinforcementMeshed);
            _analysisModelK2.LayerMesh.set_mesh_with_hard_rebars(_analysisSolverInput.LayerMeshWithHardRebars);
            _analysisModelK2.LayerMesh.set_mesh_without_rebars(_analysisSolverInput.LayerMeshWithoutRebars);
            _analysisModelK2.LayerMesh.set_mesh_without_internal(_analysisSolverInput.LayerMeshWithoutInternal);
            _analysisModelK2.LayerMesh.set_cutpointsforplate(_analysisSolverInput.LayerCutPointsForPlate);
            _analysisModelK2.LayerMesh.set_cutpointsforWall(numberofMeshPatches2D);
            _analysisModelK2.LayerMesh.set_cutpointsforshell(_analysisSolverInput.LayerCutPointsForShell);
            var length = nonStiff.Max(l => l.Value);
            // The factor here is 1.5: a maximum of 0.25 gives a grid of 0.375.
            _analysisModelK2.LayerMesh.set_grid(1.5 * length);
            foreach (var direcion in reinforcmentOrder)
            {
                _analysisModelK2.LayerMesh.Reinforcement.create_reinf_for_structures(direcion.Value);
            }
        }


        /// <summary>
        /// Fixed load-history thresholds, except the linear force influence, which uses
        /// ConvergenceTollerance.
        /// </summary>
        private void AddLoadingHistoryProperties()
        {
            _analysisModelK2.LoadHistory.set_minEstaticalInfluence(0.0001);
            _analysisModelK2.LoadHistory.set_minEpMplasInfluence(0.02);
            _analysisModelK2.LoadHistory.set_minForceInfluenceLinear(ConvergenceTollerance);
            _analysisModelK2.LoadHistory.set_min_load_history_limit(1000);
        }
    }
}
