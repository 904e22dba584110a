/*
 * Writes one worksheet of cut-line flexure results for a nonlinear 2D result. It fills a header
 * row, then one row per point of each cut segment for each loading. Each row carries the cut name,
 * segment ends, distance and point, loading name and factor, and min, max and plain flexure values
 * with locations. Rows of different loadings are interleaved, so one point's rows sit together.
 */
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using AnalysisModel;
using CI.Geometry2D;
using System.Runtime.Versioning;
using Singletons;


namespace SyneLin.DRDesignCalculator.Result
{
    public partial class ResultOutputMakerXls
    {
		private void FillCutLineSheet(IDRDResultNonLinear result, SheetAccessor res, IEnumerable<CutLine2D> cuts)
		{
			// Results whose model is not a 2D model leave the sheet untouched, including its name
			// and headers.
			IDRModel2D model = result.Model as IDRModel2D;
			if (model != null)
			{
				// headers 1
				res.Name = ResourceStringTable.ReadString(6747);
				res.Cells[1, 1].CellText = ResourceStringTable.ReadString(2745);
				res.Cells[1, 2].CellText = ResourceStringTable.ReadString(6756);
				res.Cells[1, 3].CellText = ResourceStringTable.ReadString(6765);
				res.Cells[1, 4].CellText = ResourceStringTable.ReadString(6782);
				res.Cells[1, 5].CellText = ResourceStringTable.ReadString(5836);
				res.Cells[1, 6].CellText = ResourceStringTable.ReadString(5851);
				res.Cells[1, 7].CellText = ResourceStringTable.ReadString(6793);
				res.Cells[1, 8].CellText = ResourceStringTable.ReadString(6800);
				res.Cells[1, 9].CellText = ResourceStringTable.ReadString(6807);
				res.Cells[1, 10].CellText = ResourceStringTable.ReadString(6814);
				res.Cells[1, 11].CellText = ResourceStringTable.ReadString(6013);

				int i = 1;
				int count = result.LoadingCount;
				// The loadings are copied to a list so the j-th factor can be read by index;
				// list[j] throws if LoadingCount exceeds the number of loadings.
				List<float> list = result.Loadings.ToList();

				int startIndex = i;
				for (int j = 0; j < count; j++)
				{
					double val = list[j];
					string loadName = GetSubCaseName(result.GetSubCaseType(j));

					// Row 1 holds headers, so loading j starts at row j+2 and each written point
					// advances by count. With three loadings, loading 0 fills rows 2, 5, 8 and
					// loading 1 fills rows 3, 6, 9.
					i = startIndex + j + 1;
					foreach (CutLine2D cut2d in cuts)
					{
						IList<SegmentValues> flexMins = IRedesignResultStorage2DExtension.GetCutFlexureMinsValuesBySegments(cut2d, TypeLocationResult2D.MaxNodes, model, result, j);
						IList<SegmentValues> flexMaxs = IRedesignResultStorage2DExtension.GetCutFlexureMaxsValuesBySegments(cut2d, TypeLocationResult2D.MaxNodes, model, result, j);
						IList<SegmentValues> flexs = IRedesignResultStorage2DExtension.GetCutFlexureValuesBySegments(cut2d, TypeLocationResult2D.MaxNodes, model, result, j);
						// Segments are paired by position across the three lists; when min and max
						// segment counts differ, the whole cut is skipped for this loading.
						if (flexMaxs.Count == flexMins.Count)
						{
							for (int k = 0; k < flexMins.Count; k++)
							{
								SegmentValues flexMin = flexMins[k];
								SegmentValues flexMax = flexMaxs[k];
								SegmentValues flex = flexs[k];
								// A segment is written only when min, max and plain lists hold
								// equally many points, so l indexes the same point in all three.
								if (flexMin.ResultValues.Count == flexMax.ResultValues.Count)
								{
									if (flexMin.ResultValues.Count == flex.ResultValues.Count)
									{
										for (int l = 0; l < flexMin.ResultValues.Count; l++)
										{
											SegmentPointValue valMin = flexMin.ResultValues[l];
											SegmentPointValue valMax = flexMax.ResultValues[l];
											SegmentPointValue valPos = flex.ResultValues[l];
											// Name, segment and position columns come from the min
											// entry; the plain list feeds only column 11.
											res.Cells[i, 1].CellText = String.IsNullOrEmpty(cut2d.Name) ? string.Empty : cut2d.Name;
											res.Cells[i, 2].CellText = String.Format(ResourceStringTable.ReadString(6821), flexMin.StartPoint.X, flexMin.StartPoint.Y, flexMin.Segment.EndPoint.X, flexMin.Segment.EndPoint.Y);
											res.Cells[i, 3].CellNumber = valMin.Distance;
											res.Cells[i, 4].CellText = String.Format(ResourceStringTable.ReadString(6892), valMin.Point.X, valMin.Point.Y);
											res.Cells[i, 5].CellText = loadName;
											// Column 6 repeats the loading factor on every row of
											// that loading.
											res.Cells[i, 6].CellNumber = val;
											res.Cells[i, 7].CellNumber = valMin.Value;
											res.Cells[i, 8].CellNumber = valMin.Location;
											res.Cells[i, 9].CellNumber = valMax.Value;
											res.Cells[i, 10].CellNumber = valMax.Location;
											res.Cells[i, 11].CellNumber = valPos.Value;
											i += count;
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
