/*
 * Converts the SLS case's material diagrams into analysis-model materials, material diagrams and
 * nonlinearities, filling the dispatcher's shared maps (materialReplacements,
 * mapMaterialDiagToDRDMatDiag, mapMaterialDiagToJATMatDiag) and the analysisModel collections.
 * First it notes which diagrams no member part, reinforcement or tendon uses, so they can be
 * skipped later. When a wall has a slab reinforcement group, it clones each wall reinforcement and
 * tendon material, together with its SLS diagram, and adds the cloned diagram to the case. It then
 * walks the case's diagrams again, which now include those clones. For each used diagram it
 * creates an isotropic material, then builds a concrete creep nonlinearity for each SLS model type
 * or a multilinear steel nonlinearity.
 */
using AnalysisModel;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MaterialDiagram = SyneLin.DRDesign.MaterialDiagram;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD
	{
		/// <summary>
		/// oCrackingModelType decides which concrete nonlinearity enters the analysis model. When
		/// dicOfConcreteMat is supplied, it also receives the variants for every model type, keyed
		/// by material id.
		/// </summary>
		private void CollectSlsMaterials(IDRCalcCase2D oSLSCase, StructuralAnalysisDispatchDRD.SLSModelType oCrackingModelType, IDictionary<int, IDictionary<StructuralAnalysisDispatchDRD.SLSModelType, MaterialNonlinearityConcreteMatS8>> dicOfConcreteMat = null)
		{
			DRMaterial drmaterial2 = null;
			DRMaterial drmaterial = null;
			HashSet<MaterialDiagram> excludedMaterialDiagrams = new HashSet<MaterialDiagram>();
			using (IEnumerator<MaterialDiagram> enumerator = (from x in oSLSCase.Materials.OfType<MaterialDiagram>()
			where !(x is MaterialDiagramSectionSLS)
			select x).GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					MaterialDiagram rSDataMaterial = enumerator.Current;
					// A diagram is excluded when no member part's concrete diagram, no
					// reinforcement and no tendon refers to it. This set is filled before the wall
					// clones are added, so those clones are never excluded.
					if (!this.drModel.Structure.MemberParts.Any((MemberPart p) => p.GetConcreteMaterialDiagram() == rSDataMaterial) && !this.drModel.Structure.Reinforcement2Ds.Any((IReinforcement2D w) => w.Material == rSDataMaterial) && !this.drModel.Structure.Tendon2Ds.Any((ITendon2D w) => w.Material == rSDataMaterial))
					{
						excludedMaterialDiagrams.Add(rSDataMaterial);
					}
				}
			}
			// Wall materials are cloned only if at least one wall has a slab reinforcement group.
			// Materials that already have an entry in materialReplacements are left alone, so
			// repeated calls do not clone them twice.
			if (this.drModel.Structure.MemberParts.OfType<Wall2D>().Any((Wall2D w) => w.SlabReinforcementGroup != null))
			{
				foreach (IReinforcement2D reinforcement2d in this.drModel.Structure.WallReinforcement2Ds)
				{
					var slabReinforcementMaterial = reinforcement2d.Material;
					if (!this.materialReplacements.TryGetValue(slabReinforcementMaterial, out drmaterial2))
					{
						// Reinforcement diagrams are matched by material reference. If no SLS
						// steel diagram exists for the material, no replacement is made.
						MaterialDiagramReinfSteelSLS materialDiagramReinfSteelSLS = oSLSCase.Materials.OfType<MaterialDiagramReinfSteelSLS>().FirstOrDefault((MaterialDiagramReinfSteelSLS m) => m.Material == slabReinforcementMaterial);
						if (materialDiagramReinfSteelSLS != null)
						{
							drmaterial2 = (slabReinforcementMaterial.Clone() as DRMaterial);
							// The clone's name is the source name combined with 1000000, which
							// keeps it apart from the source's name. The diagram below is renamed
							// the same way.
							drmaterial2.Name = slabReinforcementMaterial.Name + 1000000;
							this.materialReplacements.Add(slabReinforcementMaterial, drmaterial2);
							MaterialDiagramReinfSteelSLS materialDiagramReinfSteelSLS2 = materialDiagramReinfSteelSLS.Clone() as MaterialDiagramReinfSteelSLS;
							materialDiagramReinfSteelSLS2.Name = materialDiagramReinfSteelSLS.Name + 1000000;
							materialDiagramReinfSteelSLS2.PrideZaSetStressResistance = false;
							materialDiagramReinfSteelSLS2.Material = drmaterial2;
							oSLSCase.Materials.Add(materialDiagramReinfSteelSLS2);
						}
					}
				}
				foreach (ITendon2D tendon in this.drModel.Structure.WallTendon2Ds)
				{
					var prestressMaterial = tendon.Material;
					if (!this.materialReplacements.TryGetValue(prestressMaterial, out drmaterial))
					{
						// Unlike reinforcement, tendon diagrams are matched by name rather than by
						// material reference.
						MaterialDiagramPrestressSteelSLSEc2 materialDiagramPrestressSteelSLSEc = oSLSCase.Materials.OfType<MaterialDiagramPrestressSteelSLSEc2>().FirstOrDefault((MaterialDiagramPrestressSteelSLSEc2 m) => m.Name == prestressMaterial.Name);
						if (materialDiagramPrestressSteelSLSEc != null)
						{
							drmaterial = (prestressMaterial.Clone() as DRMaterial);
							drmaterial.Name = prestressMaterial.Name + 1000000;
							this.materialReplacements.Add(prestressMaterial, drmaterial);
							MaterialDiagramPrestressSteelSLSEc2 materialDiagramPrestressSteelSLSEc2 = materialDiagramPrestressSteelSLSEc.Clone() as MaterialDiagramPrestressSteelSLSEc2;
							materialDiagramPrestressSteelSLSEc2.Name = materialDiagramPrestressSteelSLSEc.Name + 1000000;
							materialDiagramPrestressSteelSLSEc2.PrideZaSetStressResistance = false;
							materialDiagramPrestressSteelSLSEc2.Material = drmaterial;
							oSLSCase.Materials.Add(materialDiagramPrestressSteelSLSEc2);
						}
					}
				}
			}
			// This query runs after the clones were added to oSLSCase.Materials, so the wall
			// replacement diagrams are processed here as well.
			IEnumerable<MaterialDiagram> enumerable = from x in oSLSCase.Materials.OfType<MaterialDiagram>()
			where !(x is MaterialDiagramSectionSLS)
			select x;
			using (IEnumerator<MaterialDiagram> enumerator4 = enumerable.Where(delegate(MaterialDiagram x)
			{
				// Only diagrams that are also DRMaterial instances with a non-null
				// OriginalMaterial pass this filter.
				DRMaterial drmaterial5 = x as DRMaterial;
				return ((drmaterial5 != null) ? drmaterial5.OriginalMaterial : null) != null;
			}).GetEnumerator())
			{
				while (enumerator4.MoveNext())
				{
					MaterialDiagram currentMaterialDiagram = enumerator4.Current;
					if (!excludedMaterialDiagrams.Contains(currentMaterialDiagram))
					{
						currentMaterialDiagram.Validate(this.nonConformities);
						DRMaterial designMaterial = currentMaterialDiagram.Material;
						// Only the first diagram seen for a material is mapped. Every passing
						// diagram still adds its own MaterialIso to analysisModel.Materials.
						if (!this.mapMaterialDiagToDRDMatDiag.ContainsKey(designMaterial))
						{
							this.mapMaterialDiagToDRDMatDiag.Add(designMaterial, currentMaterialDiagram);
						}
						MaterialIso jmatIso = new MaterialIso();
						jmatIso.D = designMaterial.Rho;
						jmatIso.E = designMaterial.E;
						jmatIso.Nu = designMaterial.Nu;
						jmatIso.Id = MaterialIsoIdProvider.NextId();
						jmatIso.Fy = designMaterial.Fy;
						if (designMaterial is IMatPrestressSteel)
						{
							// Prestressing steel is given building material type 1.0 regardless of
							// its own BuildingMatType.
							jmatIso.BuildingMaterialType = 1.0;
						}
						else
						{
							jmatIso.BuildingMaterialType = designMaterial.BuildingMatType;
						}
						jmatIso.Alpha = 0;
						this.analysisModel.Materials.Add(jmatIso);
						if (!this.analysisModel.MaterialIds.ContainsKey(designMaterial))
						{
							this.analysisModel.MaterialIds.Add(designMaterial, jmatIso.Id);
						}
						if (!this.mapMaterialDiagToJATMatDiag.ContainsKey(designMaterial))
						{
							this.mapMaterialDiagToJATMatDiag.Add(designMaterial, jmatIso);
						}
						// The new material is registered under the id drawn from NextId above.
						MaterialIsoIdProvider.Register(jmatIso, jmatIso.Id);
						if (designMaterial is IMatConcrete)
						{
							// For concrete, one nonlinearity is built for each SLS model type, all
							// sharing this material id.
							foreach (object obj in Enum.GetValues(typeof(StructuralAnalysisDispatchDRD.SLSModelType)))
							{
								StructuralAnalysisDispatchDRD.SLSModelType slsmodelType = (StructuralAnalysisDispatchDRD.SLSModelType)obj;
								MaterialNonlinearityConcreteMatS8 materialNonlinearityConcreteMatS = new MaterialNonlinearityConcreteMatS8();
								materialNonlinearityConcreteMatS.MaterialId = jmatIso.Id;
								MaterialDiagramConcreteSLS materialDiagramConcreteSLS;
								if ((materialDiagramConcreteSLS = (currentMaterialDiagram as MaterialDiagramConcreteSLS)) != null)
								{
									// In the Undamaged model the creep factor follows the case
									// types in order, so the last matching type wins. For example,
									// SLSCharacteristic with PhiF = 2 gives 1/(1+2) ≈ 0.333. Model
									// types other than Undamaged and ShortShort keep the default
									// creep factor.
									if (slsmodelType == StructuralAnalysisDispatchDRD.SLSModelType.Undamaged)
									{
										foreach (CalcCaseType item in oSLSCase.CalcCaseTypes)
										{
											if (item == CalcCaseType.ULS)
											{
												materialNonlinearityConcreteMatS.Creep.ReductionFactor = 1.0;
											}
											else if (item == CalcCaseType.SLSCharacteristic)
											{
												materialNonlinearityConcreteMatS.Creep.ReductionFactor = 1.0 / (1.0 + materialDiagramConcreteSLS.PhiF);
											}
											else if (item == CalcCaseType.SLSQuasiPermanent)
											{
												materialNonlinearityConcreteMatS.Creep.ReductionFactor = 1.0 / (1.0 + materialDiagramConcreteSLS.PhiEps);
											}
										}
									}
									else if (slsmodelType == StructuralAnalysisDispatchDRD.SLSModelType.ShortShort)
									{
										// ShortShort uses a factor of 1.0, meaning no creep
										// reduction.
										materialNonlinearityConcreteMatS.Creep.ReductionFactor = 1.0;
										materialNonlinearityConcreteMatS.Creep.ReductionFactor = 1.0;
										materialNonlinearityConcreteMatS.Creep.ReductionFactor = 1.0;
									}
									// Example: Alpha 0.85 and Fcm 38 give NewFcm 32.3.
									materialNonlinearityConcreteMatS.NewFcm = materialDiagramConcreteSLS.Alpha * materialDiagramConcreteSLS.Fcm;
									materialNonlinearityConcreteMatS.NewT_0 = materialDiagramConcreteSLS.T0;
								}
								// Only the variant for the requested model type is added to the
								// analysis model.
								if (oCrackingModelType == slsmodelType)
								{
									this.analysisModel.ConcreteNonlinearities.Add(materialNonlinearityConcreteMatS);
								}
								if (dicOfConcreteMat != null)
								{
									IDictionary<StructuralAnalysisDispatchDRD.SLSModelType, MaterialNonlinearityConcreteMatS8> concreteTypeCreep;
									if (!dicOfConcreteMat.TryGetValue(materialNonlinearityConcreteMatS.MaterialId, out concreteTypeCreep))
									{
										concreteTypeCreep = new Dictionary<StructuralAnalysisDispatchDRD.SLSModelType, MaterialNonlinearityConcreteMatS8>();
										dicOfConcreteMat.Add(materialNonlinearityConcreteMatS.MaterialId, concreteTypeCreep);
									}
									// A later diagram with the same material id replaces the
									// variant stored earlier for this model type.
									concreteTypeCreep[slsmodelType] = materialNonlinearityConcreteMatS;
								}
							}
							// Concrete skips the steel handling below.
							continue;
						}
						MaterialNonlinearity materialNonlinearity;
						if (designMaterial is IMatReinforcement)
						{
							MaterialDiagramReinfSteelSLS materialDiagramReinfSteelSLS2;
							if ((materialDiagramReinfSteelSLS2 = (currentMaterialDiagram as MaterialDiagramReinfSteelSLS)) != null)
							{
								// Steel diagrams without stress-strain points get only the
								// isotropic material, with no diagram or nonlinearity.
								if (materialDiagramReinfSteelSLS2.StressStrainPlotPoint != null && materialDiagramReinfSteelSLS2.StressStrainPlotPoint.StressStrainPoints != null && materialDiagramReinfSteelSLS2.StressStrainPlotPoint.StressStrainPoints.Count > 0)
								{
									AnalysisModel.MaterialDiagram rcsMaterDiag = new AnalysisModel.MaterialDiagram();
									rcsMaterDiag.Id = MaterialDiagramIdProvider.NextId();
									IPolygon2D polygon = StructuralAnalysisDispatchDRD.SetMaterialDiagram(materialDiagramReinfSteelSLS2.StressStrainPlotPoint.StressStrainPoints);
									rcsMaterDiag.Multilinear.SetPolygon(polygon);
									this.analysisModel.MaterialDiagrams.Add(rcsMaterDiag);
									if (!this.analysisModel.MaterialDiagramIds.ContainsKey(designMaterial))
									{
										this.analysisModel.MaterialDiagramIds.Add(designMaterial, rcsMaterDiag.Id);
									}
									MaterialDiagramIdProvider.Register(rcsMaterDiag, rcsMaterDiag.Id);
									materialNonlinearity = new MaterialNonlinearity();
									materialNonlinearity.MaterialId = jmatIso.Id;
									materialNonlinearity.MaterialDiagramId = rcsMaterDiag.Id;
									// Stress resistance is zeroed only when both the diagram flag
									// and the model setup option are true.
									materialNonlinearity.MaterialIsSetStressResistanceToZero = materialDiagramReinfSteelSLS2.PrideZaSetStressResistance && this.modelSetup.IsPrideZaSettingsZeroResistanceInSLSCases;
									MaterialNonlinearity odmr = materialNonlinearity;
									// Epsu comes from the X of the polygon's last point and Epsy
									// from the X of its first point. Both therefore depend on the
									// point order that SetMaterialDiagram produces.
									Point lastPoint = polygon.Last<Point>();
									odmr.Epsu = lastPoint.X;
									MaterialNonlinearity omnl = materialNonlinearity;
									lastPoint = polygon[0];
									omnl.Epsy = lastPoint.X;
									this.analysisModel.MaterialNonlinearities.Add(materialNonlinearity);
								}
							}
						}
					}
				}
			}
		}
	}
}
