/*
 * Writes one spreadsheet sheet of nonlinear reinforcement results: a header row, then one row per
 * matched result position of each 2D reinforcement. For each reinforcement it pulls several result
 * lists from the first nonlinear result set for the current result case. It pairs them by material
 * id, then by position coordinate, before writing a row. The method reads the class's shared
 * fields `nonLinearResults`, `resultCase`, `bondsByIndex` and `bondNames`, so these must be
 * populated before it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using CI.MathUtils;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.DRDesign;
using Singletons;

namespace SyneLin.DRDesignCalculator.Result
{
	public partial class ResultOutputMakerXls
	{
		/// <summary>
		/// Rows are written only when a reinforcement element has stress, strain, bond-stress and
		/// bond-slip results for the same material and the same position; any element or position
		/// lacking one of them is silently left out.
		/// </summary>
		private void FillReinforcementRows(SheetAccessor sheet, IEnumerable<IReinforcement2D> reinforcements)
		{
			// Row 1 holds the fourteen column headings from the resource table, so data rows begin
			// at row 2.
			sheet.Name = ResourceStringTable.ReadString(6088);
			sheet.Cells[1, 1].Text = ResourceStringTable.ReadString(2754);
			sheet.Cells[1, 2].Text = ResourceStringTable.ReadString(2745);
			sheet.Cells[1, 3].Text = ResourceStringTable.ReadString(6143);
			sheet.Cells[1, 4].Text = ResourceStringTable.ReadString(6152);
			sheet.Cells[1, 5].Text = ResourceStringTable.ReadString(6155);
			sheet.Cells[1, 6].Text = ResourceStringTable.ReadString(455);
			sheet.Cells[1, 7].Text = ResourceStringTable.ReadString(6158);
			sheet.Cells[1, 8].Text = ResourceStringTable.ReadString(6177);
			sheet.Cells[1, 9].Text = ResourceStringTable.ReadString(6192);
			sheet.Cells[1, 10].Text = ResourceStringTable.ReadString(6207);
			sheet.Cells[1, 11].Text = ResourceStringTable.ReadString(6220);
			sheet.Cells[1, 12].Text = ResourceStringTable.ReadString(6233);
			sheet.Cells[1, 13].Text = ResourceStringTable.ReadString(6258);
			sheet.Cells[1, 14].Text = ResourceStringTable.ReadString(6283);
			// Running row index shared across all reinforcements; it starts at the header row and
			// is advanced before each data row.
			int num = 1;
			Dictionary<IMaterial, Tuple<double, double, double, double, double, double>> allMaterialsPrestressParameters = MaterialLibMapper.GetAllMaterialsPrestressParameters();
			foreach (IReinforcement2D reinforcement2D in reinforcements)
			{
				IDictionary<int, MinMaxStrainStress> minMaxStrainAndStressByMaterial;
				// Min/max strain and stress per material id for this reinforcement; the values are
				// used below as limits for the derived columns 7 to 9.
				ResultList<ResultElement1D>.TryFindByShapeId<IDRDResultNonLinear>(reinforcement2D, this.nonLinearResults[0], out minMaxStrainAndStressByMaterial);
				IDictionary<int, MinMaxStrainStress> minMaxStrainAndStressDefaultNonLinearByMaterial;
				ResultList<ResultElement1D>.TryFindDefaultNonLinearMinMaxStrainAndStressByMaterialByShapeId<IDRDResultNonLinear>(reinforcement2D, this.nonLinearResults[0], out minMaxStrainAndStressDefaultNonLinearByMaterial);
				// Intersections of this reinforcement; only the first pair is used, for column 14
				// on the first and last elements.
				IList<Tuple<ResultElement1DBase, ResultElement1DBase>> intersectionsByName = this.nonLinearResults[0].GetIntersectionsByName(reinforcement2D, this.resultCase);
				IEnumerable<ResultElement1D> reinforcementResults = this.nonLinearResults[0].FindByName(reinforcement2D, this.resultCase);
				IEnumerable<ResultElement1D> stressResults = this.nonLinearResults[0].FindStressesByName(reinforcement2D, this.resultCase);
				IEnumerable<ResultElement1D> strainResults = this.nonLinearResults[0].FindStrainsByName(reinforcement2D, this.resultCase);
				IEnumerable<ResultElement1D> bondStressResults = this.nonLinearResults[0].FindBondStressesByName(reinforcement2D, this.resultCase);
				IEnumerable<ResultElement1D> bondSlipResults = this.nonLinearResults[0].FindBondSlipsByName(reinforcement2D, this.resultCase);
				// Bond stress and bond slip lists are not part of this check; they are searched
				// later for each element.
				if (reinforcementResults != null && stressResults != null && strainResults != null)
				{
					foreach (ResultElement1D localPrestressingSteel in reinforcementResults)
					{
						int materialId = localPrestressingSteel.Material.Id;
						// Matching is by the material id as a whole number within the name, so an
						// id of 1 does not match a name containing 12; the first match wins.
						string materialIdPattern = "(?<!\\d)" + materialId.ToString() + "(?!\\d)";
						ResultElement1D stressResult = stressResults.FirstOrDefault((ResultElement1D m) => Regex.IsMatch(m.MaterialName, materialIdPattern));
						ResultElement1D strainResult = strainResults.FirstOrDefault((ResultElement1D m) => Regex.IsMatch(m.MaterialName, materialIdPattern));
						ResultElement1D bondStressResult = bondStressResults.FirstOrDefault((ResultElement1D m) => Regex.IsMatch(m.MaterialName, materialIdPattern));
						ResultElement1D bondSlipResult = bondSlipResults.FirstOrDefault((ResultElement1D m) => Regex.IsMatch(m.MaterialName, materialIdPattern));
						// If any of the four matching results is missing, the whole element
						// contributes no rows.
						if (stressResult != null && strainResult != null && bondStressResult != null && bondSlipResult != null)
						{
							foreach (ResultElement1DPosition cord in localPrestressingSteel.Positions)
							{
								// The position's Z is scaled by 1000 and rounded with
								// `RoundForDiagram`, then compared exactly with the stored Z
								// scaled by 1000. A position matches only when the stored value
								// already equals that rounded value.
								ResultElement1DPosition stressPosition = stressResult.Positions.FirstOrDefault((ResultElement1DPosition m) => m.Z * 1000.0 == ResultList<ResultElement1D>.RoundForDiagram(cord.Z * 1000.0));
								ResultElement1DPosition strainPosition = strainResult.Positions.FirstOrDefault((ResultElement1DPosition m) => m.Z * 1000.0 == ResultList<ResultElement1D>.RoundForDiagram(cord.Z * 1000.0));
								ResultElement1DPosition bondStressPosition = bondStressResult.Positions.FirstOrDefault((ResultElement1DPosition m) => m.Z * 1000.0 == ResultList<ResultElement1D>.RoundForDiagram(cord.Z * 1000.0));
								ResultElement1DPosition bondSlipPosition = bondSlipResult.Positions.FirstOrDefault((ResultElement1DPosition m) => m.Z * 1000.0 == ResultList<ResultElement1D>.RoundForDiagram(cord.Z * 1000.0));
								if (stressPosition != null && strainPosition != null && bondStressPosition != null && bondSlipPosition != null)
								{
									// Incremented first, so the first written row is 2 and rows
									// never overwrite the header.
									num++;
									sheet.Cells[num, 1].Text = materialId.ToString();
									sheet.Cells[num, 2].Text = string.IsNullOrEmpty(reinforcement2D.Label) ? "" : reinforcement2D.Label;
									// The bond is looked up by the element's material id; the same
									// bond object is used as the key into `bondNames`.
									DataBondElement1D bond = this.bondsByIndex[localPrestressingSteel.Material.Id];
									sheet.Cells[num, 3].Text = string.IsNullOrEmpty(this.bondNames[bond]) ? "" : this.bondNames[bond];
									sheet.Cells[num, 4].Value = stressPosition.GetValue(0);
									sheet.Cells[num, 5].Value = strainPosition.GetValue(0);
									sheet.Cells[num, 6].Value = cord.GetValue(0);
									// When a material id is absent from a dictionary, `value`
									// stays the default struct with zero limits, and that is what
									// columns 7 to 9 receive.
									MinMaxStrainStress value = default(MinMaxStrainStress);
									minMaxStrainAndStressByMaterial.TryGetValue(materialId, out value);
									MinMaxStrainStress value2 = default(MinMaxStrainStress);
									minMaxStrainAndStressDefaultNonLinearByMaterial.TryGetValue(materialId, out value2);
									// Column 7 takes its stress limits from the result-case
									// min/max values. Columns 8 and 9 take theirs from the default
									// nonlinear values, with column 9 using strain limits.
									sheet.Cells[num, 7].Value = GetStressElasticEquivalentToStrain(stressPosition.GetValue(0), value.MaxStress, value.MinStress);
									sheet.Cells[num, 8].Value = GetStressElasticEquivalentToStrain(stressPosition.GetValue(0), value2.MaxStress, value2.MinStress);
									sheet.Cells[num, 9].Value = GetStressElasticEquivalentToStrain(strainPosition.GetValue(0), value2.MaxStrain, value2.MinStrain);
									sheet.Cells[num, 10].Value = bondStressPosition.GetValue(0);
									sheet.Cells[num, 11].Value = bondSlipPosition.GetValue(0);
									// Bond parameters 1 and 3 are converted from degrees to
									// radians. Each is used as a symmetric positive and negative
									// limit for the bond stress and bond slip values.
									sheet.Cells[num, 12].Value = GetStressElasticEquivalentToStrain(bondStressPosition.GetValue(0), MathUtility.DegToRadianies(bond.GetParameter(1)), -MathUtility.DegToRadianies(bond.GetParameter(1)));
									sheet.Cells[num, 13].Value = GetStressElasticEquivalentToStrain(bondSlipPosition.GetValue(0), MathUtility.DegToRadianies(bond.GetParameter(3)), -MathUtility.DegToRadianies(bond.GetParameter(3)));
									// Column 14 is filled only for the first and last elements,
									// from the first value of the first intersection's `Item1` or
									// `Item2` respectively.
									if (localPrestressingSteel == reinforcementResults.First<ResultElement1D>())
									{
										Tuple<ResultElement1DBase, ResultElement1DBase> tuple = intersectionsByName.FirstOrDefault<Tuple<ResultElement1DBase, ResultElement1DBase>>();
										if (((tuple != null) ? tuple.Item1 : null) != null)
										{
											sheet.Cells[num, 14].Value = tuple.Item1.Positions.FirstOrDefault<ResultElement1DPosition>().GetValue(0);
										}
									}
									// When a reinforcement has a single element, it is both first
									// and last, so the `Item2` value overwrites the `Item1` value
									// written just above.
									if (localPrestressingSteel == reinforcementResults.Last<ResultElement1D>())
									{
										Tuple<ResultElement1DBase, ResultElement1DBase> tuple2 = intersectionsByName.FirstOrDefault<Tuple<ResultElement1DBase, ResultElement1DBase>>();
										if (((tuple2 != null) ? tuple2.Item2 : null) != null)
										{
											sheet.Cells[num, 14].Value = tuple2.Item2.Positions.FirstOrDefault<ResultElement1DPosition>().GetValue(0);
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
}
