/*
 * Builds 3D calculation cases for a design model, either from a single load case or from a
 * combination. Both methods filter the model's physical parameters with
 * PhysicalParameterHelper.isSchraubenpressklebung and ask the model, as IDRModelFactory3D, for a
 * Model3DGroup. They then add load-case members to that group and create the calc case from the
 * group and the same filtered parameters. Afterwards each copies name, id, case type and input
 * type onto the new case. The load-case path also accepts a null input and registers tendons,
 * while the combination path sets the combination mode.
 */
using CI.Analysis;
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Media.Media3D;
using CI.BasicTypes;
using CI.Geometry2D;
using CI.Material;
using CI.PrestressCalculations;
using CI.ServicesCommon.Geometry;
using CI.StructuralElements;
using CI.StructuralElements.Framework;
using CI.StructuralElements.ModelFramework;
using SyneLin.DRDesign.Coating;
using SyneLin.DRDesign.Common;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.DRDesign.Nonconformity.Issues;

namespace SyneLin.DRDesign {
    public static partial class Member3DHelper {

        /// <summary>
        /// loadCaseData may be null, and each value set below then falls back to a default such as
        /// an empty name, id 0 or CalcCaseType.LoadCase. The document must implement
        /// IDRModelFactory3D and the created case must derive from ModelBase, since both casts are
        /// used without a check.
        /// </summary>
        internal static IDRCalcCase3D CreateLoadCaseCalc(DRDesignDRModel2DClearSript.IScriptExecutionContext dictionaryContext, IDRModel3D document, ILoadCaseParam loadCaseData) {
            bool isInitial = loadCaseData == null || BaseClassHelper.isInitial(loadCaseData);
            if (loadCaseData == null || loadCaseData.getType() != CalcCaseType.Combination) {
                isInitial = false;
            }
            foreach (var member in document.GetMembers().Where(x => ReinforcementDRHelper.IsSegmented(x) || ReinforcementDRHelper.IsSpecialPrestress(x))) {
                bool hasDiagram = document.getPhysicalParameters().OfType<MaterialDiagram>().Any(x => x.Member == member);
            }
            foreach (var member in document.GetMembers().Where(x => !(x is Tendon2D) && DRDesignUtils.CanMemberReinforced(x))) {
                bool hasDiagram = document.getPhysicalParameters().OfType<MaterialDiagram>().Any(x => x.Member == member);
            }
            foreach (var reinforcementClassMemberReinforcement in document.GetReinforcementClassMemberReinforcements()) {
                bool hasDiagram = document.getPhysicalParameters().OfType<MaterialDiagram>().Any(x => x.Member == reinforcementClassMemberReinforcement);
            }
            foreach (var tendon in document.GetMembers().OfType<Tendon2D>()) {
                bool hasDiagram = document.getPhysicalParameters().OfType<MaterialDiagram>().Any(x => x.Member == tendon);
            }
            // Where is lazy, so the filter runs again on each enumeration; ToList further down
            // passes a snapshot to the calc case.
            var physicalParameters = document.getPhysicalParameters().Where(PhysicalParameterHelper.isSchraubenpressklebung);
            bool noPhysicalParameters = physicalParameters == null || !physicalParameters.Any();
            Model3DGroup model3DGroup = (document as IDRModelFactory3D).createModel3DGroup(dictionaryContext, physicalParameters);
            // The group receives the load-case members before it is handed to
            // createLoadCaseModel3D, so the case is built from the completed group.
            if (loadCaseData != null)
                createLoadCaseMemberModel3D(model3DGroup, loadCaseData);
            IDRCalcCase3D calcCase = (document as IDRModelFactory3D).createLoadCaseModel3D(dictionaryContext, isInitial, physicalParameters.ToList(), model3DGroup);
            calcCase.setDocument(loadCaseData != null ? loadCaseData.Name : String.Empty);
            // Always ULS here, whatever the input; only the combination path chooses between ULS
            // and SLS.
            calcCase.CombinationType = CombinationType.ULS;
            // With no input, the case's own internal name is passed instead of an id.
            calcCase.setInternalLoadInputType(loadCaseData != null ? loadCaseData.getId() : calcCase.getInternalName());
            (calcCase as ModelBase).Id = loadCaseData != null ? loadCaseData.getId() : 0;
            calcCase.CalcCaseType = loadCaseData != null ? loadCaseData.getType() : CalcCaseType.LoadCase;
            calcCase.InputType = loadCaseData != null ? loadCaseData.getInputType() : LoadInputType.LoadCaseStandard;
            // Rheologic load cases still get a calc case, but an
            // IssueLoadNotSupportedLoadCaseImport issue is added to the document's issues.
            if (loadCaseData != null && loadCaseData.getLoadCaseType() == LoadCaseType.Rheologic) {
                (calcCase as ModelBase).AddIssue(document.Issues, typeof(IssueLoadNotSupportedLoadCaseImport));
            }
            // Every Tendon2D member of the document is registered on the case through
            // addDeaktivierteMemberVorspannung with the value 1.
            foreach (var tendon in document.GetMembers().Where(x => x is Tendon2D))
                calcCase.addDeaktivierteMemberVorspannung(tendon, 1);
            return calcCase;
        }

        /// <summary>
        /// loadCaseData must not be null, because it is dereferenced at once to pick ULS or SLS.
        /// The resulting case type is always Combination and the input type always
        /// LoadCaseStandard.
        /// </summary>
        internal static IDRCalcCase3D CreateCombinationCalc(DRDesignDRModel2DClearSript.IScriptExecutionContext dictionaryContext, IDRModel3D document, ICombinationParam loadCaseData) {
            CombinationType combinationType = loadCaseData.isModeUls() ? CombinationType.ULS : CombinationType.SLS;

            foreach (var member in document.GetMembers().Where(x => ReinforcementDRHelper.IsSegmented(x) || ReinforcementDRHelper.IsSpecialPrestress(x))) {
                bool hasDiagram = document.getPhysicalParameters().OfType<MaterialDiagram>().Any(x => x.Member == member);
            }
            foreach (var member in document.GetMembers().Where(x => !(x is Tendon2D) && DRDesignUtils.CanMemberReinforced(x))) {
                bool hasDiagram = document.getPhysicalParameters().OfType<MaterialDiagram>().Any(x => x.Member == member);
            }
            foreach (var reinforcementClassMemberReinforcement in document.GetReinforcementClassMemberReinforcements()) {
                bool hasDiagram = document.getPhysicalParameters().OfType<MaterialDiagram>().Any(x => x.Member == reinforcementClassMemberReinforcement);
            }
            foreach (var tendon in document.GetMembers().OfType<Tendon2D>()) {
                bool hasDiagram = document.getPhysicalParameters().OfType<MaterialDiagram>().Any(x => x.Member == tendon);
            }
            var physicalParameters = document.getPhysicalParameters().Where(PhysicalParameterHelper.isSchraubenpressklebung);
            bool noPhysicalParameters = physicalParameters == null || !physicalParameters.Any();
            Model3DGroup model3DGroup = (document as IDRModelFactory3D).createModel3DGroup(dictionaryContext, physicalParameters);
            if (loadCaseData != null)
                createLoadCaseMemberModel3D(model3DGroup, loadCaseData);
            // Unlike the load-case path, the initial flag comes straight from the combination,
            // without checking its case type.
            IDRCalcCase3D calcCase = (document as IDRModelFactory3D).createLoadCaseModel3D(dictionaryContext, loadCaseData.isInitial(), physicalParameters.ToList(), model3DGroup);
            calcCase.setDocument(loadCaseData.getFullName());
            calcCase.CombinationType = combinationType;
            calcCase.setInternalLoadInputType(loadCaseData.getId());
            (calcCase as ModelBase).Id = loadCaseData.getId();
            calcCase.CalcCaseType = CalcCaseType.Combination;
            calcCase.InputType = LoadInputType.LoadCaseStandard;
            // Only combination cases get a combination mode; the load-case path never sets one.
            calcCase.setCombinationMode(loadCaseData.getCombinationMode());
            return calcCase;
        }
    }
}
