/*
 * Meshes each one-dimensional member of a design member into rod finite elements and adds them to
 * the analysis model. Mesh positions are collected per element: the stick dispatcher's base
 * positions, fixed equal divisions and span boundaries. They are then merged, sorted and turned
 * into nodes that may be shared with existing model nodes. Consecutive distinct nodes form rods,
 * each with its cross-section, material, coordinate system and eccentricity. Supports at the
 * member's ends are then offered to each element's first and last node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using AnalysisModelCreator;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Loading;
using CI.ServicesCommon;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Structure;

namespace PrideZa.AnalysisModelCreatorStructure
{
    public partial class StructureAnalysisDispatcher
    {
        private void AddFemElements1D(ConnectionAnalysisDispatch connectionGenerator, IDesignMemberInSubStructure designMember, IList<IPointSupportNode> supports, IElementsList elementList, double absTolerance = 1e-5)
		{
			IList<IPoint3D> list = analysisModel.AllNodes();
			// Existing nodes are keyed by id. list2 is the pool passed to CreateNode, so new
			// points can resolve against nodes already in the model.
			Func<IPoint3D, int> keySelector = (IPoint3D b) => (b as Node).id;
			IDictionary<int, Node> existingNodes = list.ToDictionary(keySelector, (IPoint3D b) => b as Node);
			List<Node> list2 = new List<Node>();
			list2.AddRange(existingNodes.Values);
			foreach (IMember1D item in designMember.Members1D())
			{
				// Division count: a member with a single element is split into ten parts, and a
				// member with several elements into five parts per element.
				double num = ((item.Elements1D().Count() <= 1) ? 10 : 5);
				IList<Node> list3 = new List<Node>();
				foreach (IElement1D item2 in item.Elements1D())
				{
                    ISegment3D segment3D = item2.ToSegment3D();

                    double num2 = segment3D.Length();
					// Converts the absolute tolerance to a fraction of the element length, because
					// mesh positions are relative (0 to 1). For example, 1e-5 on a 2.0 long
					// element becomes 5e-6.
					double absTolerance2 = absTolerance / num2;
					IList<double> list4 = StickDispatcher.CreateMeshPosition(this, item2, bubbleSortPosArray: true, absTolerance2);
					IList<IFemElement1D> femElements;
					// Rods are stored per element id. An element already present in the map keeps
					// its list, and new rods are appended to it.
					if (!analysisModel.ElementsOnMembers.TryGetValue(item2.Id, out femElements))
					{
						femElements = new List<IFemElement1D>();
						analysisModel.ElementsOnMembers.Add(item2.Id, femElements);
					}
					IPoint3D point3D = segment3D.StartPoint;
					IPoint3D point3D2 = segment3D.EndPoint;
					double result = 0.0;
					double result2 = 0.0;
					// result and result2 are the element's start and end distances along the
					// member's bar line. num5 is the element's extent along that line.
					bool num3 = item.BarLine.DistanceFromPoint(point3D, ref result, 0.0001);
					bool flag = item.BarLine.DistanceFromPoint(point3D2, ref result2, 0.0001);
					IList<Node> list5 = new List<Node>();
					IPoint3D point3D3 = null;
					ISegment3D iSegment3D = new Segment3D(point3D, point3D2);
					double num4 = iSegment3D.Length();
					double num5 = result2 - result;
					double num6 = 1.0 / num;
					// Inserts k/num for k = 0..num. With num = 10 this gives the 11 positions 0,
					// 0.1, …, 1.0, which include both element ends.
					for (int k = 0; (double)k <= num; k++)
					{
						double posOnBar = (double)k * num6;
						InsertNode(list4, posOnBar, absTolerance / num2);
					}
					if (item.HasSpans())
					{
						if (item.Spans().Any())
						{
							// Only spans starting inside the element's range contribute. Their bar
							// distances are converted to relative positions by subtracting result
							// and dividing by the element length.
							foreach (ISpan item3 in from s in item.Spans()
								where s.StartPos() >= result && s.StartPos() <= result2
								select s)
							{
								if (item3.StartPos() >= result && item3.StartPos() <= result2)
								{
									double posOnBar2 = (item3.StartPos() - result) / num4;
									InsertNode(list4, posOnBar2, absTolerance / num2);
								}
								if (item3.EndPos() >= result && item3.EndPos() <= result2)
								{
									double posOnBar2 = (item3.EndPos() - result) / num4;
									InsertNode(list4, posOnBar2, absTolerance / num2);
								}
							}
						}
					}
					// Positions closer than 1e-5 are merged and the rest are sorted ascending, so
					// nodes are created in order along the element.
					list4 = StickDispatcher.MergeMeshPositions(list4, 1e-05);
					CI.Extension.BubbleSort(list4, (double b) => b);
                    foreach (double item4 in list4) { 
                        if (iSegment3D.LineLine(item4, out point3D3))
						{
							Node node = CreateNode(point3D3, list2, analysisModel, connectionGenerator);
							list3.Add(node);
							list5.Add(node);
						}
					}
					int num7 = 0;
					while (num7 < list5.Count - 1)
					{
						Node node2 = list5[num7];
						Node node3 = list5[num7 + 1];
						// Skips pairs that resolved to the same node, so no zero-length rod is
						// created.
						if (node2.id != node3.id)
						{
							IFemElement1D rodElement3D = new FemElement1D(FemElement1DType.RodElement3DGeometric);
							femElements.Add(rodElement3D);
							rodElement3D.SetNode1(node2.id);
							rodElement3D.SetNode2(node3.id);
							double val = 0.0;
							double val2 = 0.0;
							bool flag2 = segment3D.DistanceFromLocalPosition(node2, out val, 1e-05, 0.0001, false);
							bool flag3 = segment3D.DistanceFromLocalPosition(node3, out val2, 1e-05, 0.0001, false);
							// Cross-section is sampled at the rod midpoint mapped back onto the
							// bar. For example, result = 2, num5 = 4, val = 0.2 and val2 = 0.4
							// give 0.3 * 4 + 2 = 3.2.
							ICrossSection crossSection = item.CrossSectionAt(((val + val2) * 0.5) * num5 + result, displayError: true);
							PhysicalType1DGeneral material = GetMaterial1D(connectionGenerator, crossSection, analysisModel);
							rodElement3D.SetPhysicalTypeId(material.GetId());
							rodElement3D.SetCrossSectionId(crossSection.Id);
							rodElement3D.SetLength(node2.DistanceFromPoint(node3));
							SetElementPositions(val, val2, item2, rodElement3D);
							IMatrix44 matrix = connectionGenerator.GetMatrixForBeam(item2, point3D, point3D2);
							WebAndFlangeBeamCsysConversionMatrix.SetCsysConversionMatrix(matrix, rodElement3D, node2, node3);
							rodElement3D.SetLocalAxisZX(matrix.AxisZ.DirectionX);
							rodElement3D.SetLocalAxisZY(matrix.AxisZ.DirectionY);
							rodElement3D.SetLocalAxisZZ(matrix.AxisZ.DirectionZ);
							SetElementEccentricity(rodElement3D, matrix, item2.Eccentricity, analysisModel.Nodes);
							analysisModel.Elements1D.Add(rodElement3D);
							// elementList is optional. When null, the rod is still added to the
							// model.
							elementList?.Elements.Add(rodElement3D.Id);
						}
						num7++;
					}
					// First and last nodes are read by index, so at least one mesh position must
					// produce a point.
					Node node4 = list5[0];
					Node node5 = list5[list5.Count - 1];
					Vector3D vector3D = new Vector3D(item2.EccentricityBeginX, item2.EccentricityBeginY, item2.EccentricityBeginZ);
					// Squared magnitudes of the begin and end eccentricity vectors are passed
					// along with each support check.
					double num8 = vector3D.SquaredDistance();
					vector3D = new Vector3D(item2.EccentricityEndX, item2.EccentricityEndY, item2.EccentricityEndZ);
					double num9 = vector3D.SquaredDistance();
					if (node4 != null)
					{
						// Each end node is tried against both the member's start point and its end
						// point, each paired with that end's eccentricity.
						AddNodalSupport(connectionGenerator, node4, item.Elements1D().FirstOrDefault().ToSegment3D().StartPoint, supports, num8);
						AddNodalSupport(connectionGenerator, node4, item.Elements1D().Last().ToSegment3D().EndPoint, supports, num9);
					}
					if (node5 != null)
					{
						AddNodalSupport(connectionGenerator, node5, item.Elements1D().Last().ToSegment3D().EndPoint, supports, num9);
						AddNodalSupport(connectionGenerator, node5, item.Elements1D().FirstOrDefault().ToSegment3D().StartPoint, supports, num8);
					}
				}
			}
		}
    }
}
