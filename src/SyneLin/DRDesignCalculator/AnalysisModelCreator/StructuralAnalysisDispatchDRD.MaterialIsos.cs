/*
 * Turns design materials into isotropic analysis materials for the analysis model. Each conversion
 * reads yield and ultimate strength, design elastic modulus, shear modulus and thermal expansion
 * from the design material, takes Poisson's ratio from diagramProvider and sets weight to zero.
 * The result is added to analysisModel.materials, to MaterialMap keyed by the design material, to
 * materialIsoByMaterial, and to diagramProvider under the same id. MaterialMap guards against
 * duplicates, so a material already converted by either method is skipped.
 */
using System.Linq;
using AnalysisModel;
using CI.Common.Log;
using CI.Geometry3D.linearalgebra;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesign.DRMember;
using SyneLin.DRDesign.Enums;
using AnalysisModel.BarAnalysisTypes;
using SyneLin.DRDesign.Models;
using SyneLin.DRDesign.Reinforcement;
using SyneLin.DRDesign.Results;
using SyneLin.DRDesignCalculator.GeometryModel;
using SyneLin.DRDesignCalculator.GeometryModel.Components;
using SyneLin.DRDesignCalculator.ResultsAdapter;
using SyneLin.DRDesignCalculator.Solver;
using SyneLin.DRDesignCalculator.Solver.DataResults;
using PrideZa.Diagnostics;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    /// <summary>
    /// Structural model creator for the analysis model, one instance is used for creating one analysis model for one
    /// calculation.
    ///
    /// General data about the analysis are stored here. It creates the bars, nodes, foundation, geometry editor etc. 
    /// </summary>
    public partial class StructuralAnalysisDispatchDRD
    {

        #region private method


        private void AssignMaterialIsos()
        {
            // Many member parts can share one material; the MaterialMap check below converts each
            // only once, and the null-conditional chain skips parts with no cross-section or
            // material.
            foreach (MemberPart bar in drModel.GetAllMemberParts())
            {
                DRMaterial material = bar?.CrossSection?.Material;
                
                if (material != null && !analysisModel.MaterialMap.ContainsKey(material))
                {
                    MaterialIso analysisMaterial = new MaterialIso();
                    analysisMaterial.fy = material.GetFy();
                    analysisMaterial.fu = material.GetFu();
                    analysisMaterial.E = material.GetEmoduleEd();
                    analysisMaterial.ny = diagramProvider.GetPoisson();
                    analysisMaterial.G = material.GetGmodule();
                    analysisMaterial.alpha = material.GetThermalExpansion();
                    analysisMaterial.weight = 0;
                    analysisModel.materials.Add(analysisMaterial);
                    analysisModel.MaterialMap.Add(material, analysisMaterial.id);
                    
                    // This separate check keeps Add from throwing if materialIsoByMaterial already
                    // holds the material even though MaterialMap did not.
                    if (!materialIsoByMaterial.ContainsKey(material))
                        materialIsoByMaterial.Add(material, analysisMaterial);

                    // Registered under the same id stored in MaterialMap, so an id from either
                    // place refers to this MaterialIso.
                    diagramProvider.AddMaterial(analysisMaterial, analysisMaterial.id);
                }
            }
        }

        /// <summary>
        /// Returns the id of the newly created reinforcement MaterialIso, or 0 when the chosen
        /// material is already in MaterialMap and nothing new is added.
        /// </summary>
        private int AssignReinfSteelMaterialIso()
        {            
            // Only the first reinforcement-steel diagram is used; any others in the model are
            // ignored here.
            var reinfMat = drModel.GetMaterials().OfType<IMaterialDiagramReinfSteel>().FirstOrDefault();

            DRMaterial material = reinfMat?.SteelMaterial;
            // If there is no reinf bar material in the model. Create one with default values.
            material = material ?? new MaterialReinfSteel(MaterialType.SteelM, 550e6);
            
            if (material != null)
            {
                if (!analysisModel.MaterialMap.ContainsKey(material))
                {
                    MaterialIso analysisMaterial = new MaterialIso();
                    analysisMaterial.fy = material.GetFy();
                    analysisMaterial.fu = material.GetFu();
                    analysisMaterial.E = material.GetEmoduleEd();
                    analysisMaterial.ny = diagramProvider.GetPoisson();
                    analysisMaterial.G = material.GetGmodule();
                    analysisMaterial.alpha = material.GetThermalExpansion();
                    analysisMaterial.weight = 0;
                    analysisModel.materials.Add(analysisMaterial);
                    analysisModel.MaterialMap.Add(material, analysisMaterial.id);
                    
                    if (!materialIsoByMaterial.ContainsKey(material))
                        materialIsoByMaterial.Add(material, analysisMaterial);
                    diagramProvider.AddMaterial(analysisMaterial, analysisMaterial.id);
                    return analysisMaterial.id;

            }
            }
            return 0;
        }

        #endregion
    }
}
