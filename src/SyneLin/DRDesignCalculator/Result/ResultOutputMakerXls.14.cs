/*
 * Fills spreadsheet sheets with results taken from the first entry of nonLinearResults for the
 * class's current resultCase. One method lists per-node support values, one writes a single row
 * built from the support and load impulse reactions plus a combined magnitude, and one lists
 * values sampled along cut lines. Each method names its sheet, puts headers in row 1 and writes
 * data from row 2 down, using a row counter that starts at 1 and is raised before each write.
 */
using CI.Common;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Calculator;
using SyneLin.DRDesignCalculator.Calculator.Helpers;
using MathNet.Numerics;
using Singletons;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.DRDesignCalculator.Result
{
	public partial class ResultOutputMakerXls
	{
		private void WriteSupportResults(SheetAccessor xls, IEnumerable<Support> supports)
		{
			xls.Name = "Node forces";

			xls.Cells[1, 1].CellText = "Node";
			xls.Cells[1, 2].CellText = "Fx";
			xls.Cells[1, 3].CellText = "Fy";
			xls.Cells[1, 4].CellText = "Mzz";

			// The counter is shared by all supports, so each support's rows follow straight after
			// the previous one's. Only the node Id in column 1 tells the supports apart.
			int iRecord = 1;

			foreach (Support item in supports)
			{
				Support support = item;

				if (support is PointSupport2D)
				{
					// Point supports are queried at index 0 only, and a null answer skips the
					// support without writing a row.
					var resultNodes =
						nonLinearResults[0].GetResultNodeForSupport(support, 0,
							resultCase);

					if (resultNodes == null) continue;

					foreach (var rn in resultNodes)
					{
						iRecord++;

						xls.Cells[iRecord, 1].CellNumber = rn.Id;
						// The three value columns take the components at indices 0, 1 and 5 of
						// each result node.
						xls.Cells[iRecord, 2].CellNumber = rn.GetValue(0);
						xls.Cells[iRecord, 3].CellNumber = rn.GetValue(1);
						xls.Cells[iRecord, 4].CellNumber = rn.GetValue(5);
					}
				}
				else if (support is LineSupport2D)
				{
					int i = 0;

					// Line supports are read at index 0, 1, 2 and so on until the call returns
					// null, which is the only way this loop ends.
					while (true)
					{
						var resultNodes =
							nonLinearResults[0].GetResultNodeForSupport(support, i,
								resultCase);

						if (resultNodes == null) break;

						foreach (var rn in resultNodes)
						{
							iRecord++;

							xls.Cells[iRecord, 1].CellNumber = rn.Id;
							xls.Cells[iRecord, 2].CellNumber = rn.GetValue(0);
							xls.Cells[iRecord, 3].CellNumber = rn.GetValue(1);
							xls.Cells[iRecord, 4].CellNumber = rn.GetValue(5);
						}

						i++;
					}
				}
			}
		}

		private void WriteLoadImpulseResults(SheetAccessor xls, IEnumerable<Support> supports,
			IEnumerable<LoadImpulse2D> loadImpulses)
		{
			xls.Name = "Self-weight";

			xls.Cells[1, 1].CellText = "Fx [kN]";
			xls.Cells[1, 2].CellText = "Fy [kN]";
			xls.Cells[1, 3].CellText = "Mz [kNm]";
			xls.Cells[1, 4].CellText = "Vysledna [kN]";

			int iRecord = 1;

			Point placeholder = new Point(0, 0);

			// Both reaction queries are made at the same origin point with the same result case.
			InternalForce supF = nonLinearResults[0].GetNodeReactionForSupport(supports, placeholder, resultCase);
			InternalForce impF = nonLinearResults[0].GetNodeReactionForSupport(loadImpulses, placeholder, resultCase);
			InternalForce vahF = new InternalForce(supF, impF);

			double dFx = vahF.Shear.X;
			double dFy = vahF.Shear.Y;
			double dMz = vahF.Moment;
			iRecord++;

			xls.Cells[iRecord, 1].CellNumber = dFx;
			xls.Cells[iRecord, 2].CellNumber = dFy;
			xls.Cells[iRecord, 3].CellNumber = dMz;
			// This is the square root of the sum of squares of the three components, so Fx 3, Fy 4
			// and Mz 0 give 5. The moment enters the sum unchanged alongside the forces.
			xls.Cells[iRecord, 4].CellNumber = Functions.Power(dMz * dMz + dFy * dFy + dFx * dFx, 1.0 / 2.0);
		}

		private void WriteCutLineResults(SheetAccessor xls, IEnumerable<CutLine2D> cutLines)
		{
			// When the model is not an IDRModel2D, the method writes nothing, leaving the sheet
			// without a name or headers.
			IDRModel2D model2D = nonLinearResults[0].GetModel() as IDRModel2D;

			if (model2D != null)
			{
				xls.Name = "Unifying section";

				xls.Cells[1, 1].CellText = "Name";
				xls.Cells[1, 2].CellText = "Position [cm]";
				xls.Cells[1, 3].CellText = "N [kN]";
				xls.Cells[1, 4].CellText = "Vy [kN]";
				xls.Cells[1, 5].CellText = "Vz [kN]";
				xls.Cells[1, 6].CellText = "Mt [kNm]";
				xls.Cells[1, 7].CellText = "My [kNm]";
				xls.Cells[1, 8].CellText = "Mz [kNm]";
				xls.Cells[1, 9].CellText = "Vres [kN]";

				int iRecord = 1;

				foreach (CutLine2D cutLine in cutLines)
				{
					// All three lists are sampled with MaxNodes from the same result set and case,
					// so their segments line up by index.
					IList<SegmentValues> sForces = cutLine.GetValuesForForces(TypeLocationResult2D.MaxNodes, model2D,
						nonLinearResults[0], resultCase);
					IList<SegmentValues> sMoments = cutLine.GetValuesForMoments(TypeLocationResult2D.MaxNodes, model2D,
						nonLinearResults[0], resultCase);
					IList<SegmentValues> sShears = cutLine.GetValuesForShears(TypeLocationResult2D.MaxNodes, model2D,
						nonLinearResults[0], resultCase);

					// Rows for a cut line are written only when the force, moment and shear segment
					// counts match; the shear list is indexed with the same j.
					if (sMoments.Count == sForces.Count && sShears.Count == sForces.Count)
					{
						for (int j = 0; j < sForces.Count; j++)
						{
							SegmentValues segF = sForces[j];
							SegmentValues segM = sMoments[j];
							SegmentValues segS = sShears[j];

							// A segment whose three value lists differ in length is skipped on its
							// own, while the other segments of the cut line are still written.
							if (segF.Values.Count == segM.Values.Count && segF.Values.Count == segS.Values.Count)
							{
								for (int i = 0; i < segF.Values.Count; i++)
								{
									SegmentPointValue fValue = segF.Values[i];
									SegmentPointValue mValue = segM.Values[i];
									SegmentPointValue sValue = segS.Values[i];

									iRecord++;
									// A null name is written as an empty string.
									xls.Cells[iRecord, 1].CellText = string.IsNullOrEmpty(cutLine.Name)
										? string.Empty
										: cutLine.Name;
									// Start coordinates use default formatting, while end
									// coordinates use "#.#" with one optional decimal, so 12.34
									// shows as 12.3.
									xls.Cells[iRecord, 2].CellText = string.Format("[{0}; {1}; {2:#.#}; {3:#.#}]",
										segF.StartPoint.X, segF.StartPoint.Y,
										segF.EndPoints.EndPoint.X, segF.EndPoints.EndPoint.Y);
									xls.Cells[iRecord, 3].CellNumber = fValue.Value;
									xls.Cells[iRecord, 4].CellText =
										string.Format("{0}/{1}", fValue.Point.X, fValue.Point.Y);
									xls.Cells[iRecord, 5].CellNumber = fValue.MinValue;
									xls.Cells[iRecord, 6].CellNumber = fValue.MaxValue;
									xls.Cells[iRecord, 7].CellNumber = mValue.MinValue;
									xls.Cells[iRecord, 8].CellNumber = mValue.MaxValue;
									xls.Cells[iRecord, 9].CellNumber = sValue.MinValue;
								}
							}
						}
					}
				}
			}
		}
	}
}
