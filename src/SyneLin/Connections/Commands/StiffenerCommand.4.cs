/*
 * Builds stiffener plates on a connected beam and welds them. GetStiffenerPlate picks a 2D outline
 * from the owner's plate shape code, and CreateStiffenerPlate places that outline on a plane
 * derived from the beam, adds the plate to the connection model and welds it to the beam's plates.
 * AddStiffenerWeld adds one weld between a stiffener and an adjoining plate along a segment.
 * ComputeWeldAngle measures a signed in-plane angle between two directions. No weld is created
 * when the stiffener's weld type is Undefined.
 */
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.Material;
using ClipperLib;
using SyneLin.Connections.Data;
using SyneLin.Connections.Extensions;
using SyneLin.Connections.Model;
using PrideZa.ConDesignProposer.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Commands
{
	public sealed partial class StiffenerCommand : ConnectionCommandBase
	{
		/// <summary>
		/// Nothing is created when the weld type is Undefined or when extendPlate is a connected
		/// beam of type Solid.
		/// </summary>
		private static void AddStiffenerWeld(SectionStiffener stiffener, IPlate plate, LineSegment3D segment, IPlate extendPlate)
		{
			if (stiffener.StiffenerParam.WeldData.WeldType == WeldTypeCode.Undefined)
			{
				return;
			}
			IConnectedBeam connectedBeam = extendPlate as IConnectedBeam;
			if (connectedBeam != null && connectedBeam.BeamType == BeamType.Solid)
			{
				return;
			}
			Point3D a = segment.StartPoint.ToPoint3D();
			PlateSurface plateSurface = extendPlate.Surface();
			// Offset from the segment start to its projection, along the normal, onto
			// extendPlate's surface.
			Vector3D vector3D = GeomOperation.Intersect(plateSurface, a, plateSurface.Normal) - a;
			IWeld weld = ((IConnectionModelInternal)stiffener.ConnectionModel).CreateWeld(stiffener.ScriptContext, extendPlate, plate, stiffener.StiffenerParam.WeldData);
			WeldGeometry weldGeometry = WeldGeometry.Create();
			PolyLine3D obj = new PolyLine3D();
			obj.Add(segment);
			// The right polyline is a clone of the left one with the offset added, so the left
			// polyline stays on the segment itself.
			PolyLine3D obj2 = (PolyLine3D)obj.Clone();
			obj2.Add(vector3D);
			weldGeometry.PolylineR = obj2;
			weldGeometry.PolylineL = obj;
			weld.WeldGeometry = weldGeometry;
		}

		/// <summary>
		/// Returns a signed angle in radians between direction and toDirection. Both are projected
		/// onto the plate's plane and crossed with its normal, and only their X and Y components
		/// feed Atan2.
		/// </summary>
		private static double ComputeWeldAngle(IPlate tmpIntersectPlate, Vector3D direction, Vector3D toDirection)
		{
			Plane3D plane3D = tmpIntersectPlate.Surface();
			Vector3D vector3D = (Vector3D)GeomOperation.Intersect(plane3D, (Point3D)direction, plane3D.Normal);
			Vector3D vector3D2 = (Vector3D)GeomOperation.Intersect(plane3D, (Point3D)toDirection, plane3D.Normal);
			// A toDirection lying along the plate normal projects to a zero vector, so the angle
			// is reported as 0.
			if (vector3D2.Length.IsZero(1E-06))
			{
				return 0.0;
			}
			vector3D.Normalize();
			vector3D2.Normalize();
			vector3D = Vector3D.CrossProduct(tmpIntersectPlate.Normal, vector3D);
			vector3D2 = Vector3D.CrossProduct(tmpIntersectPlate.Normal, vector3D2);
			double num = Math.Atan2(vector3D2.Y, vector3D2.X) - Math.Atan2(vector3D.Y, vector3D.X);
			// An exact quarter-turn difference swaps sign: -π/2 becomes π/2 and π/2 becomes -π/2.
			// Other values, including ones beyond ±π, are returned unchanged.
			if (num.IsEqual(-Math.PI / 2.0, 1E-10))
			{
				num += Math.PI;
			}
			else if (num.IsEqual(Math.PI / 2.0, 1E-10))
			{
				num -= Math.PI;
			}
			return num;
		}

		internal static IPlate GetStiffenerPlate(OwnerStiffener owner)
		{
			IPlate plate = owner.Beam.Plates.PlatesReadOnly.FirstOrDefault();
			IPolyLine2D val14 = null;
			IPolyLine2D val15;
			double num2;
			// Rectangular and every shape code other than OwnerShape pass a null outline on.
			PlateShapeCode val16 = owner.StiffenerParam.PlateShapeCode;
			if (val16 != PlateShapeCode.Rectangular)
			{
				if (val16 == PlateShapeCode.OwnerShape)
				{
					val15 = BuildStiffenerPolygon(owner.Beam).Clone() as IPolyLine2D;
					// The offset is half the first beam plate's width plus the first value of the
					// first hole list, or just half the width when there are no holes or that list
					// is empty. For example, width 200 and hole value 10 give 110.
					num2 = ((!owner.StiffenerParam.Holes.Any() || owner.StiffenerParam.Holes[0].Count <= 0) ? 0.0 : owner.StiffenerParam.Holes[0][0].Value);
					// Miter-joined, closed-polygon offset of the beam polygon; only the first
					// resulting polygon is kept.
					val14 = NFP.Create(new NFPParameters(5.0, 1E+08, false), val15, plate.Width / 2.0 + num2, JoinType.jtMiter, EndType.etClosedPolygon, 0.0, true, 5.0).FirstOrDefault();
				}
			}
			return CreateStiffenerPlate(owner.ScriptContext, owner.ConnectionModel, owner.StiffenerParam, owner.Beam, owner.Thickness, owner.Material, val14);
		}

		/// <summary>
		/// The plate's contour is polyLine placed on a plane through the beam axis, and its
		/// thickness is widthForOutline. The returned plate is the one the connection model
		/// creates.
		/// </summary>
		internal static IPlate CreateStiffenerPlate(IScriptExecutionContext scriptExecutionContext, IConnectionModel connectionModel, IStiffenerParam stiffenerParams, IConnectedBeam beam, double widthForOutline, GALVENO.StructModel.Libraries.Material.IMaterial material, IPolyLine2D polyLine)
		{
			BeamWeldClosure closure = new BeamWeldClosure();
			closure.Beam = beam;
			if (beam.IsNull())
			{
				if (!beam.IsValid())
				{
					throw new InvalidProgramException(Resource.CharGenerSuportingPartWasNotSolidBeam);
				}
			}
			Plane3D val2 = ComputeStiffenerPlane(beam);
			ICollection<IPlate> source = beam.Plates.PlatesReadOnly;
			StraightLine orientationLine3D = beam.LocalX();
			// This is the cosine between the beam axis and the plane normal. When it is negative,
			// the normal is flipped so it points along the beam's local X.
			double num = Vector3D.DotProduct(orientationLine3D.Direction, val2.Normal);
			if (num < 0.0)
			{
				val2.Normal *= -1.0;
			}
			// Shifts the plane half the thickness along its normal.
			val2 = val2.MoveAlongNormal(widthForOutline / 2.0);
			IMatrix44 placement = beam.Placement;
			Matrix44 val3 = new Matrix44(placement);
			// The origin is where the shifted plane meets the beam axis, and the axes are copied
			// from the beam placement.
			val3.Origin = GeomOperation.Intersect(val2, ref orientationLine3D).ToIPoint3D();
			val3.AxisX = placement.AxisX;
			val3.AxisY = placement.AxisY;
			val3.AxisZ = placement.AxisZ;
			Matrix44 transformationForOutline = val3;
			IPolyLine3D val4 = polyLine.TransformToIPolyLine3D(transformationForOutline);
			// When the plane is not square to the beam (for example, cosine 0.8), the matrix is
			// reoriented and every contour point is projected along the beam direction onto the
			// plane. A cosine of ±1 skips this step.
			if (!Math.Abs(num).IsEqual(1.0, 1E-10))
			{
				OrientConnectionMatrix(transformationForOutline, connectionModel, val2, orientationLine3D, placement);
				foreach (ISegment3D allSegment in val4.GetAllSegments())
				{
					IPoint3D startPoint = GeomOperation.Intersect(val2, allSegment.StartPoint.ToPoint3D(), orientationLine3D.Direction).ToIPoint3D();
					allSegment.StartPoint.X = startPoint.X;
					allSegment.StartPoint.Y = startPoint.Y;
					allSegment.StartPoint.Z = startPoint.Z;
					IPoint3D endPoint = GeomOperation.Intersect(val2, allSegment.EndPoint.ToPoint3D(), orientationLine3D.Direction).ToIPoint3D();
					allSegment.EndPoint.X = endPoint.X;
					allSegment.EndPoint.Y = endPoint.Y;
					allSegment.EndPoint.Z = endPoint.Z;
				}
			}
			IPlate plate = Plate.Create();
			plate.Data = stiffenerParams;
			plate.PartType = ConnectionPartType.Stiffener;
			plate.Surface = transformationForOutline;
			plate.Thickness = widthForOutline;
			plate.FinalMaterial = material;
			plate.Contour.Add(val4);
			// The plate returned by the model, not the local one, is welded and returned.
			IPlate newPlate = ((IConnectionModelInternal)connectionModel).CreatePartWithoutBoltContainer(scriptExecutionContext, plate);
			foreach (IPlate current in source)
			{
				if (stiffenerParams.WeldData.WeldType != WeldTypeCode.Undefined)
				{
					// Each weld created for this beam plate and stiffener pair is attached through
					// the closure holding the beam.
					Extension.ForEach<IWeld>(WeldTools.CreatePlatePlateWelds(scriptExecutionContext, connectionModel, current, newPlate, stiffenerParams.WeldData, null, false), closure.AttachWeld);
				}
			}
			return newPlate;
		}
	}
}
