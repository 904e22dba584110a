/*
 * Converts design-model material diagrams into analysis-model materials. ApplyMaterialDiagrams
 * first collects ULS diagrams that no member part or 2D reinforcement references. For every other
 * supported diagram it raises nonconformities. For the first diagram of each material it creates
 * an isotropic material, registers it in the model, the id maps and a provider, then adds concrete
 * nonlinearity parameters or a reinforcement stress-strain polygon. BuildConcreteUlsPolygon
 * separately samples a concrete ULS diagram into strain-stress points, with compression negative
 * and tension positive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using AnalysisModel;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;
using MaterialNonlinearity = AnalysisModel.MaterialNonlinearity;
using AnalysisMaterialDiagram = AnalysisModel.MaterialDiagram;
using MaterialDiagram = SyneLin.DRDesign.MaterialDiagram;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD
	{
		/// <summary>
		/// Count of equal strain steps used to sample the compression parabola; the tension branch
		/// reuses it to split off its first tenth.
		/// </summary>
		private const int DiagramDivide = 10;

		/// <summary>
		/// Horizontal and any unlisted type fall to default and return an empty polygon.
		/// </summary>
		private IPolygon2D BuildConcreteUlsPolygon(MaterialDiagramConcreteULS matDiag)
		{
			double fc = matDiag.Fc;
			// Strains are taken as magnitudes so each point can set its sign explicitly.
			double ec2 = Math.Abs(matDiag.Ec2);
			double ecu2 = Math.Abs(matDiag.Ecu2);
			double ectu = Math.Abs(matDiag.Ectu);
			double k = matDiag.F_0_75_limit;
			double k1 = matDiag.F_lim_limit;
			double kc = matDiag.F_conc_min;
			IPolygon2D pol = PolygonHelper.Create();

			switch (matDiag.DiagramType)
			{
				case ConcrDiagramType.Horizontal:
				default:
					break;
				case ConcrDiagramType.Inclined:
				{
					// Initial slope of the compression parabola, chosen so the curve reaches fc at
					// ec2: with a below, a·ec2² + eps·ec2 = fc(k−1)/(1+k) + 2fc/(1+k) = fc. For
					// example, fc=20, ec2=0.002, k=0 gives eps=20000 and a=−5e6, so at strain
					// −0.001 the stress is 15.
					double eps = 2 * fc / (ec2 * (1 + k));
					double fc2_crit = k1 * eps;
					double k2 = k * eps;

					double stressOverEps_ecu2_ecu2 = kc * fc;
					// Beyond ec2 the branch continues linearly with slope k2 out to ecu2.
					PolygonHelper.AddPoint(pol, new Point(-ecu2, -fc - k2 * (ecu2 - ec2)));
					PolygonHelper.AddPoint(pol, new Point(-ec2, -fc));

					double a = fc / (ec2 * ec2) / (1 + k) * (-1 + k);
					double b1 = ec2 / DiagramDivide;
					double b2;
					// i runs 10 down to 2, so epsc goes from −0.9·ec2 to −0.1·ec2 in increasing
					// order. The endpoints −ec2 and 0 are added outside the loop.
					for(int i=DiagramDivide;i>1;i--)
					{
						double epsc = -(ec2 - b1 * (DiagramDivide - i+ 1));
						double stress = a * epsc * epsc - eps * epsc;
						PolygonHelper.AddPoint(pol, new Point(epsc, -stress));
					}

					PolygonHelper.AddPoint(pol, new Point(0, 0));
					// Tension is sampled densely with five points in the first tenth of ectu, then
					// five over the rest.
					b2 = ectu / DiagramDivide;

					b1 = b2 / 5;
					for (int i = 1; i < 6; i++)
					{
						double x = b1 * i;
						// The tanh term starts with slope eps at zero strain, matching the
						// compression side. It then levels off toward slope fc2_crit, offset by
						// kc·fc.
						double y = stressOverEps_ecu2_ecu2 * Math.Tanh((eps - fc2_crit) / stressOverEps_ecu2_ecu2 * x) + fc2_crit * x;
						PolygonHelper.AddPoint(pol, new Point(x, y));
					}

					b1 = (ectu - b2) / 5;
					for (int i = 1; i < 6; i++)
					{
						double x = b2 + b1 * i;
						double y = stressOverEps_ecu2_ecu2 * Math.Tanh((eps - fc2_crit) / stressOverEps_ecu2_ecu2 * x) + fc2_crit * x;
						PolygonHelper.AddPoint(pol, new Point(x, y));
					}


					break;
				}
				case ConcrDiagramType.Slant:
				{
					// The Slant shape is piecewise linear: slope fc/ec2 through the origin, then
					// slope k·eps beyond ec2 in compression.
					double eps = fc / ec2;
					double k2 = k * eps;
					double kc2 = kc * fc;

					double stressOverEps_ecu2c_ecu2 = k1 * eps;
					PolygonHelper.AddPoint(pol, new Point(-ecu2, -fc - k2 * (ecu2 - ec2)));
					PolygonHelper.AddPoint(pol, new Point(-ec2, -fc));
					PolygonHelper.AddPoint(pol, new Point(0, 0));


					// This is the strain where the initial slope reaches kc·fc, which equals
					// kc·ec2. For example, fc=30, ec2=0.002, kc=0.1 gives 3 at 0.0002.
					double x1 = kc2 / eps;
					PolygonHelper.AddPoint(pol, new Point(x1, kc2));

					PolygonHelper.AddPoint(pol, new Point(ectu, kc2 + (ectu - x1) * stressOverEps_ecu2c_ecu2));

					break;
				}
			}

			return pol;

		}

		private void ApplyMaterialDiagrams()
		{
			// Unused status is judged only for ULS diagrams. Those diagrams are skipped entirely
			// below, including nonconformity checks.
			HashSet<MaterialDiagram> unusedDiagrams = new HashSet<MaterialDiagram>();
			foreach (var el in drModel.MaterialDiagrams.OfType<MaterialDiagram>().Where(IsUlsMaterialDiagram))
			{
				if (!drModel.Structure.MemberParts.Any(o => o.MaterialRef == el) && !drModel.Structure.Reinforcements2D.Any(o => o.MaterialRef == el))
				{
					unusedDiagrams.Add(el);
				}
			}

			foreach (var el in drModel.MaterialDiagrams.OfType<MaterialDiagram>().Where(IsSupportedMaterialDiagram))
			{
				if (unusedDiagrams.Contains(el))
				{
					continue;
				}
				el.RaiseNonConformityForMaterial(nonConformities);
				DRMaterial mat = el.Material;
				// Only the first diagram per material builds analysis entries. Later diagrams of
				// the same material are still checked for nonconformities.
				if (!diagramByMaterial.ContainsKey(mat))
				{
					diagramByMaterial.Add(mat, el);
					MaterialIso matIso = new MaterialIso();
					matIso.SetName(mat.NameForAnalyticalModel);
					matIso.SetElasticMod(mat.E);
					matIso.SetPoissonRatio(mat.Mi);
					matIso.SetId(diagramProvider.GetNextId());
					matIso.SetThermExp(mat.Alpha);
					matIso.SetShearMod(mat.G);
					matIso.SetDensity(0);
					analysisModel.Materials.Add(matIso);
					if (!analysisModel.MaterialIds.ContainsKey(mat))
					{
						analysisModel.MaterialIds.Add(mat, matIso.GetId());
					}
					if (!materialIsoByMaterial.ContainsKey(mat))
					{
						materialIsoByMaterial.Add(mat, matIso);
					}
					diagramProvider.TryRegister(matIso, matIso.GetId());

					if (mat is IMatConcrete)
					{
						MaterialNonlinearityConcrete matNonlinConc = new MaterialNonlinearityConcrete();
						matNonlinConc.SetMaterialId(matIso.GetId());
						MaterialDiagramConcreteULS diagram = el as MaterialDiagramConcreteULS;
						if (diagram != null)
						{
							matNonlinConc.SetFc(diagram.Fc);
							matNonlinConc.SetCalcul_Ec2(Math.Abs(diagram.Ec2));
							matNonlinConc.SetCalcul_Ecu2(Math.Abs(diagram.Ecu2));
							matNonlinConc.SetCalcul_Ectu(Math.Abs(diagram.Ectu));
							matNonlinConc.SetCalcul_F_0_75_limit(diagram.F_0_75_limit);
							matNonlinConc.SetCalcul_F_lim_limit(diagram.F_lim_limit);
							matNonlinConc.SetF_conc_min(diagram.F_conc_min);
							// Horizontal has no mapping here, so the nonlinearity keeps its own
							// default type.
							switch (diagram.DiagramType)
							{
								case ConcrDiagramType.Inclined:
									matNonlinConc.SetDiagramType(ConcreteDiagramType.Inclined);
									break;
								case ConcrDiagramType.Slant:
									matNonlinConc.SetDiagramType(ConcreteDiagramType.Slant);
									break;
							}
							matNonlinConc.SetCheckedConcreteCrackingComplete(false);
						}
						// This is false whenever the diagram is not a concrete ULS diagram.
						matNonlinConc.SetSecondFailure(diagram != null && diagram.Supports2ndFailureType && modelSetup.Use2ndFailureType);
						analysisModel.ConcreteNonlinearities.Add(matNonlinConc);
					}
					else if (mat is IMatReinforcement && el is MaterialDiagramReinfSteelULS reifMat)
					{
						// Without diagram points the reinforcement stays a plain isotropic
						// material with no nonlinearity.
						if (reifMat.Diagram != null && reifMat.Diagram.Points != null && reifMat.Diagram.Points.Count != 0)
						{
							AnalysisMaterialDiagram materialDiagram = new AnalysisMaterialDiagram();
							materialDiagram.SetId(reinforcementProvider.GetNextId());
							IPolygon2D a = PolygonHelper.CreateFromPoints(reifMat.Diagram.Points);
							materialDiagram.Polygons.Add(a);

							analysisModel.MaterialDiagrams.Add(materialDiagram);
							if (!analysisModel.DiagramIds.ContainsKey(mat))
							{
								analysisModel.DiagramIds.Add(mat, materialDiagram.GetId());
							}
							reinforcementProvider.TryRegister(materialDiagram, materialDiagram.GetId());
							MaterialNonlinearity materialNonlinearity = new MaterialNonlinearity();
							materialNonlinearity.SetMaterialId(matIso.GetId());
							materialNonlinearity.SetPolygonId(materialDiagram.GetId());
							materialNonlinearity.SetSecondFailure(reifMat.Supports2ndFailureType && modelSetup.Use2ndFailureType);
							// Strain limits are read from the last and first polygon points, so
							// they rely on the points being ordered by strain.
							materialNonlinearity.SetUlt_Max(a.Last().X);
							materialNonlinearity.SetUlt_Min(a[0].X);
							analysisModel.MaterialNonlinearities.Add(materialNonlinearity);
						}
					}
				}
			}
		}

	}
}
