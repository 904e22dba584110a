/*
 * Turns the input parameters for a distributed point support into model objects. CreatePlate3D
 * places a thin strip-shaped bearing plate on the edge of a 3D member part and asks whether member
 * segments connect to it. BuildPointSupport2D copies the parameters onto a 2D support. When the
 * connection-check conditions hold, it also builds the support polygon, a model group, the slab
 * reinforcement bars and an eccentric section. The group and the bars are created only after a
 * non-null support polygon is returned.
 */
using CI.Geometry2D;
using CI.GiCL2D;
using SyneLin.DRDesignDRModel2DClearSript;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.DRDesign.Commands
{
	public sealed partial class CreatePointSupportDistributedCommand : DRDesignCommandBase
	{
		/// <summary>
		/// Returns true without checking anything when the reinforcement area is not uniform.
		/// Returns false when no edge data can be resolved. Otherwise the result is whether the
		/// model has connected member segments for a plate built on the edge.
		/// </summary>
		private static bool CreatePlate3D(IScriptExecutionContext context, IPointSupportDistributedParam param, IDRModel3D model)
		{
			if (!param.UniformReinfArea)
			{
				return true;
			}
			MemberPartEdgeData edgeData;
			Point2D plateCenter = GeometryHelper.GetMember3DPartEdgeData(context, model, param.MemberPart3D as MemberPart3D, param.BearingPlateScope, param.MemberPartIndexes, param.MemberPartEdge, param.PointInMemberPartEdgeCoordinateSystem, false, out edgeData);
			// Without edge data there is no edge direction, so the plate cannot be placed.
			if (edgeData == null)
			{
				return false;
			}
			Direction direction = Direction.FromPoints(edgeData.StartPoint, edgeData.EndPoint);
			// The two endpoints sit half of UnitarySectionArea on either side of the plate center
			// along the edge. For example, 0.2 puts them 0.1 each way, so the strip is 0.2 long.
			Point point = plateCenter.ToPoint() - direction * param.UnitarySectionArea / 2.0;
			Point point2 = plateCenter.ToPoint() + direction * param.UnitarySectionArea / 2.0;
			Vector vector = GeometryHelper.Vector(Direction.Perpendicular(direction));
			vector.Normalize();
			PolyLine2D polyline = new PolyLine2D
			{
				StartPoint = new Point2D(point)
			};
			// The 0.001 offset along the unit perpendicular gives the strip a thin width. The
			// outline runs point, offset point, offset point2, point2 and back to point, closing a
			// rectangle.
			polyline.Segments.Add(new LineSegment2D(point + 0.001 * vector));
			polyline.Segments.Add(new LineSegment2D(point2 + 0.001 * vector));
			polyline.Segments.Add(new LineSegment2D(point2));
			polyline.Segments.Add(new LineSegment2D(point));
			BearingPlate3D bearingPlate = new BearingPlate3D
			{
				LineNumber = 0,
				Region = new Region2D(polyline)
			};
			return Member3DHelper.HasConnectedMemberSegments(model, bearingPlate, new List<int> { 3 });
		}

		private static void BuildPointSupport2D(IScriptExecutionContext context, object father, DistributedPointSupport2D targetDistributedPointSupport, IPointSupportDistributedParam param, Point2D baseVertex, Vector axisDirection2DVect, IDRModel2D model, MemberPartEdgeData memberPartEdgeData, int lineNumber)
		{
			targetDistributedPointSupport.Name = param.Name;
			double length;
			// SectionLength is RequiredAreaIncrement for a non-uniform area and half of
			// UnitarySectionArea for a uniform one.
			if (!param.UniformReinfArea)
			{
				length = param.RequiredAreaIncrement;
			}
			else
			{
				length = param.UnitarySectionArea / 2.0;
			}
			targetDistributedPointSupport.SectionLength = length;
			targetDistributedPointSupport.LineNumber = lineNumber;
			targetDistributedPointSupport.Point = baseVertex;
			targetDistributedPointSupport.ArmLength = param.ArmLength;
			targetDistributedPointSupport.GammaRC = param.GammaRC;
			targetDistributedPointSupport.ShowAllConnectionSolutions = param.ShowAllConnectionSolutions;
			targetDistributedPointSupport.UniformReinforcementArea = param.UniformReinfArea;
			targetDistributedPointSupport.Direction2DVect = axisDirection2DVect;
			// All four conditions must hold, or only the plain properties are set and no polygon,
			// group or reinforcement is built.
			targetDistributedPointSupport.SolutionConnectionCheckCompleted = param.UnitaryArmLength && param.UniformReinfArea && memberPartEdgeData != null && baseVertex != null;
			targetDistributedPointSupport.AllowedBearingPlateOverhangWidth = param.AllowedBearingPlateProtrusionLength;
			targetDistributedPointSupport.AllowedBearingPlateOverhangPercent = param.AllowedBearingPlateOverhangPercent;
			targetDistributedPointSupport.MemberPartId = param.MemberPart3D.Id;
			if (targetDistributedPointSupport.SolutionConnectionCheckCompleted)
			{
				IDRDesignMemberData memberData2D = Member2DHelper.GetMemberData(context);
				double num = GeometryHelper.CalculateShrinkFactor(model, memberData2D, memberData2D.MemberType);
				// The regions of every wall in the parent model are merged into one region. That
				// region is the only one later passed to reinforcement creation.
				IRegion2D region = GeometryHelper.MergeRegions(Enumerable.Select<Wall2D, IRegion2D>(Enumerable.OfType<Wall2D>((System.Collections.IEnumerable)model.ParentModel.Walls), (Func<Wall2D, IRegion2D>)((Wall2D c) => c.Region)), true, null, null);
				IList<Tuple<Point, Point>> slabReinforcementSegmentList;
				double cover3;
				targetDistributedPointSupport.SupportPolygon = CreateSupportPolygon(model, region, targetDistributedPointSupport, memberPartEdgeData, param, baseVertex, num, out slabReinforcementSegmentList, out cover3);
				// A null polygon stops the build here, after the properties are set but before any
				// group or bars are created.
				if (targetDistributedPointSupport.SupportPolygon == null)
				{
					return;
				}
				Model2DGroup model2DGroup = (model.ModelFactory as IDRModelFactory2D).Create2DModel(context, father);
				model2DGroup.Name = param.Name;
				model2DGroup.HasToStack = false;
				BarEndAssigner barEnds = new BarEndAssigner(LongReinfEndType.PerfectBond, LongReinfEndType.PerfectBond);
				DRMaterial obj = MaterialHelper.ResolveMaterial(context, model, param.ReinforcementMaterial);
				int num2 = 0;
				List<IReinforcement2D> list = new List<IReinforcement2D>();
				List<IRegion2D> list2 = new List<IRegion2D> { region };
				// Each segment becomes a two-point bar path. Because num2 is pre-incremented, the
				// numbers passed start at 1 and rise by one per segment.
				foreach (Tuple<Point, Point> current in slabReinforcementSegmentList)
				{
					List<Point> reinforcementPoints = new List<Point> { current.Item1, current.Item2 };
					IList<IReinforcement2D> source2 = ReinforcementHelper.CreateReinforcementsCore(context, model, model2DGroup, list2, obj as DRMaterialReinforcement, reinforcementPoints, param.ReinforcementCover, param.ReinforcementDiameter, 1.0, -1.0, ++num2, param.Name, param.ReinforcementMaterial, param.ReinforcementArea, false, barEnds, GetEmptyType, null, null);
					foreach (IReinforcement2D item in source2)
					{
						Reinforcement2D dr = item as Reinforcement2D;
						// The created bars get their line numbers shifted up by 10000.
						dr.LineNumber = dr.LineNumber + 10000;
					}
					list.AddRange(source2);
				}
				// The shrink factor is passed for both factor arguments, together with the cover
				// returned by CreateSupportPolygon.
				Create2DEccentricSection(model, param, list, num, num, cover3);
			}
		}
	}
}
