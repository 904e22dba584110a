/*
 * Turns a set of internal forces (N, Vy, Mz), taken at a given length along a centre line, into
 * generated impulse loads in a 2D design model. CreateLineImpulseLoads attaches the loads to a
 * member line and stores the tangent angle on each load. CreatePointImpulseLoads instead rotates
 * the shear and normal forces by that angle and creates point loads. Both reuse a nearby model
 * intersection point or create a new point there, and each emits a separate load for every
 * component that passes its tolerance check.
 */
using CI.Common;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.ServicesCommon;
using GALVENO.StructModel.Loading;
using SyneLin.DRDesignDRModel2DClearSript;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Point2D = CI.GiCL2D.Point2D;

namespace SyneLin.DRDesign.Commands
{
    public sealed partial class CreateInternalForceCommand : DRDesignCommandBase
	{
		/// <summary>
		/// Adds up to three PointLoadImpulseToLine2D loads to the calc case, for N, Vy and Mz. They
		/// all share the same location, angle, member and partIndex as CSGuid.
		/// </summary>
		private static void CreateLineImpulseLoads(IScriptExecutionContext context, IDRModel2D model, IDRCalcCase2D cs, int partIndex, InternalForce forceParam, IPolyLine2D centerLine, double IntersectionPoint, Model2DGroup model2DGroup, SolverData member)
		{
			if (forceParam.IsEmpty())
				return;
			Vector vector;
			// Both the point and the tangent are required, so if either query fails, no loads are
			// created and no point is added.
			if (!centerLine.PointAtLength(IntersectionPoint, out Point2D point) || !centerLine.TangentAtLength(IntersectionPoint, out vector))
			{
				return;
			}
			// Tangent direction measured from the global x axis. For example, a tangent of (1, 0)
			// gives 0, which becomes an Angle of 0 degrees after the conversion below.
			double num = Algorithms.AngleOfVectorsInRadians(new Vector(1.0, 0.0), vector);
			IDRModelFactory2D modelFactory = model.ModelFactory as IDRModelFactory2D;
			// Reuses an existing intersection point within 0.01 of the computed position, so the
			// loads share a node with the geometry instead of adding a duplicate point.
			SolverData solverData = DRDesignCommandBase.GetIntersections(model.Points).FirstOrDefault(delegate (SolverData x)
			{
				Point2D cIEdge2D = x.CIModel.CIEdge2D;
				return MathTolerance.AreAlmostEqual(point, cIEdge2D, 0.01);
			});
			if (solverData == null)
			{
				// With no match, a new model point is created and the computed coordinates are
				// copied into it.
				solverData = modelFactory.CreatePoint(context);
				(solverData as Point2D).Copy(point);
			}
			// Without a member there is no line to attach loads to, so nothing is created here,
			// even though a new point may already have been added above.
			if (solverData != null && member != null)
			{
				// Each component is checked against 0.1 with AreAlmostEqual on its own, so one
				// force set can yield zero to three loads.
				if (!MathTolerance.AreAlmostEqual(forceParam.N, 0.1))
				{
					PointLoadImpulseToLine2D pointLoadImpulseToLine2D = modelFactory.CreatePointLoadImpulseToLine(context, cs, model2DGroup) as PointLoadImpulseToLine2D;
					LoadItemHelper.SetItemOrigin(pointLoadImpulseToLine2D, ItemOrigin.Generated);
					pointLoadImpulseToLine2D.Location = (solverData as Point2D);
					pointLoadImpulseToLine2D.Angle = RadianToDegreeConvertor.ConvertTo(num);
					pointLoadImpulseToLine2D.Element = (member as Line2D);
					pointLoadImpulseToLine2D.Direction = LoadDirection.Local;
					pointLoadImpulseToLine2D.Type = LoadType.Force;
					pointLoadImpulseToLine2D.CSGuid = partIndex;
					// The normal force goes in the second impulse slot. Vy goes in the first slot
					// and Mz in the third.
					pointLoadImpulseToLine2D.Impulse = new LoadImpulse(0.0, forceParam.N, 0.0);
				}
				if (!MathTolerance.AreAlmostEqual(forceParam.Vy, 0.1))
				{
					PointLoadImpulseToLine2D pointLoadImpulseToLine2D2 = modelFactory.CreatePointLoadImpulseToLine(context, cs, model2DGroup) as PointLoadImpulseToLine2D;
					LoadItemHelper.SetItemOrigin(pointLoadImpulseToLine2D2, ItemOrigin.Generated);
					pointLoadImpulseToLine2D2.Location = (solverData as Point2D);
					pointLoadImpulseToLine2D2.Angle = RadianToDegreeConvertor.ConvertTo(num);
					pointLoadImpulseToLine2D2.Element = (member as Line2D);
					pointLoadImpulseToLine2D2.Direction = LoadDirection.Local;
					pointLoadImpulseToLine2D2.Type = LoadType.Force;
					pointLoadImpulseToLine2D2.CSGuid = partIndex;
					pointLoadImpulseToLine2D2.Impulse = new LoadImpulse(forceParam.Vy, 0.0, 0.0);
				}
				if (!MathTolerance.AreAlmostEqual(forceParam.Mz, 0.1))
				{
					PointLoadImpulseToLine2D pointLoadImpulseToLine2D3 = modelFactory.CreatePointLoadImpulseToLine(context, cs, model2DGroup) as PointLoadImpulseToLine2D;
					LoadItemHelper.SetItemOrigin(pointLoadImpulseToLine2D3, ItemOrigin.Generated);
					pointLoadImpulseToLine2D3.Location = (solverData as Point2D);
					pointLoadImpulseToLine2D3.Angle = RadianToDegreeConvertor.ConvertTo(num);
					pointLoadImpulseToLine2D3.Element = (member as Line2D);
					pointLoadImpulseToLine2D3.Direction = LoadDirection.Local;
					// The moment load differs from the two force loads only in its Type and in
					// carrying Mz in the third slot.
					pointLoadImpulseToLine2D3.Type = LoadType.Moment;
					pointLoadImpulseToLine2D3.CSGuid = partIndex;
					pointLoadImpulseToLine2D3.Impulse = new LoadImpulse(0.0, 0.0, forceParam.Mz);
				}
			}
		}

		/// <summary>
		/// Creates up to three PointLoadImpulse2D loads at the centre-line point, using NodeId from
		/// the design parameter as CSGuid. No member or angle is set, so the forces are rotated
		/// here instead.
		/// </summary>
		private static void CreatePointImpulseLoads(IScriptExecutionContext context, IInternalForceParam forceParamDesign, IDRModel2D model, IDRCalcCase2D cs, InternalForce forceParam, IPolyLine2D centerLine, double IntersectionPoint, IRegion2D region, Model2DGroup model2DGroup)
		{
			if (forceParam.IsEmpty())
			{
				return;
			}
			if (!centerLine.PointAtLength(IntersectionPoint, out Point2D point) || !centerLine.TangentAtLength(IntersectionPoint, out Vector vector))
			{
				return;
			}

			Matrix inverseRotateMatrix;
			inverseRotateMatrix = default(Matrix);
			// Builds a rotation by the tangent's angle to the x axis and applies it to (Vy, N).
			// For example, a tangent of (1, 0) gives angle 0, so v equals (Vy, N).
			MatrixHelper.Rotate(ref inverseRotateMatrix, Algorithms.AngleOfVectorsInRadians(new Vector(1.0, 0.0), vector));
			Vector vector2 = new Vector(forceParam.Vy, forceParam.N);
			Vector v = MatrixExt.TransformVector(inverseRotateMatrix, vector2);

			IDRModelFactory2D modelFactory = model.ModelFactory as IDRModelFactory2D;
			// Uses a tolerance of 0.001, tighter than the line variant. The X and Y of the rotated
			// vector become separate loads.
			if (!MathTolerance.AreAlmostEqual(v.X, 0.001))
			{
				// The same reuse-or-create point lookup as in the line variant, with a tolerance
				// of about 0.001, is repeated inside each branch.
				SolverData solverData = DRDesignCommandBase.GetIntersections(model.Points).FirstOrDefault(delegate (SolverData x)
				{
					Point2D cIEdge2D = x.CIModel.CIEdge2D;
					return MathTolerance.AreAlmostEqual(point, cIEdge2D, 0.0010000000474974513);
				});
				if (solverData == null)
				{
					solverData = modelFactory.CreatePoint(context);
					(solverData as Point2D).Copy(point);
				}
				PointLoadImpulse2D pointLoadImpulse2D = modelFactory.CreatePointLoadImpulse(context, cs, model2DGroup) as PointLoadImpulse2D;
				LoadItemHelper.SetItemOrigin(pointLoadImpulse2D, ItemOrigin.Generated);
				pointLoadImpulse2D.Location = (solverData as Point2D);
				pointLoadImpulse2D.Direction = LoadDirection.Local;
				pointLoadImpulse2D.Type = LoadType.Force;
				pointLoadImpulse2D.CSGuid = forceParamDesign.NodeId;
				// The rotated X component goes in the first impulse slot, and the rotated Y
				// component goes in the second.
				pointLoadImpulse2D.Impulse = new LoadImpulse(v.X, 0.0, 0.0);
			}
			if (!MathTolerance.AreAlmostEqual(v.Y, 0.001))
			{
				SolverData solverData2 = DRDesignCommandBase.GetIntersections(model.Points).FirstOrDefault(delegate (SolverData x)
				{
					Point2D cIEdge2D = x.CIModel.CIEdge2D;
					return MathTolerance.AreAlmostEqual(point, cIEdge2D, 0.0010000000474974513);
				});
				if (solverData2 == null)
				{
					solverData2 = modelFactory.CreatePoint(context);
					(solverData2 as Point2D).Copy(point);
				}
				PointLoadImpulse2D pointLoadImpulse2D2 = modelFactory.CreatePointLoadImpulse(context, cs, model2DGroup) as PointLoadImpulse2D;
				LoadItemHelper.SetItemOrigin(pointLoadImpulse2D2, ItemOrigin.Generated);
				pointLoadImpulse2D2.Location = (solverData2 as Point2D);
				pointLoadImpulse2D2.Direction = LoadDirection.Local;
				pointLoadImpulse2D2.Type = LoadType.Force;
				pointLoadImpulse2D2.CSGuid = forceParamDesign.NodeId;
				pointLoadImpulse2D2.Impulse = new LoadImpulse(0.0, v.Y, 0.0);
			}
			// The moment is not rotated: Mz is taken directly from forceParam.
			if (!MathTolerance.AreAlmostEqual(forceParam.Mz, 0.001))
			{
				SolverData solverData3 = DRDesignCommandBase.GetIntersections(model.Points).FirstOrDefault(delegate (SolverData x)
				{
					Point2D cIEdge2D = x.CIModel.CIEdge2D;
					return MathTolerance.AreAlmostEqual(point, cIEdge2D, 0.0010000000474974513);
				});
				if (solverData3 == null)
				{
					solverData3 = modelFactory.CreatePoint(context);
					(solverData3 as Point2D).Copy(point);
				}
				PointLoadImpulse2D pointLoadImpulse2D3 = modelFactory.CreatePointLoadImpulse(context, cs, model2DGroup) as PointLoadImpulse2D;
				LoadItemHelper.SetItemOrigin(pointLoadImpulse2D3, ItemOrigin.Generated);
				pointLoadImpulse2D3.Location = (solverData3 as Point2D);
				pointLoadImpulse2D3.Direction = LoadDirection.Local;
				pointLoadImpulse2D3.Type = LoadType.Moment;
				pointLoadImpulse2D3.CSGuid = forceParamDesign.NodeId;
				pointLoadImpulse2D3.Impulse = new LoadImpulse(0.0, 0.0, forceParam.Mz);
			}
		}
	}
}
