/*
 * Moves point loads and forces given in global axes onto a member's gravity axis at a relative
 * position along it. Each force and moment is rotated by the member's transformation matrix at
 * that position. When the position falls on a sub-element, the moment is first reduced by the
 * lever-arm moment of the force about the shifted axis (eccentricity cross force). The public
 * overload finds each load's member, rewrites a deep clone of the load, and passes loads without a
 * member through as unchanged clones. A helper interpolates rib eccentricity linearly along an
 * element.
 */
using System.Collections.Generic;
using CI.DataModel;
using CI.DataModel.Operators;
using CI.Geometry3D;
using CI.Geometry3D.Operator;
using CI.StrucMech;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using System.Linq;
using InternalForce = CI.Common.InternalForce;
using LoadDirection = GALVENO.StructModel.Loading.LoadDirection;

namespace StructuralModelTools
{
	public static partial class StructuralModelOperations
	{

		/// <summary>
		/// The result negates the X force, X moment and Z moment components of the transformed
		/// vectors.
		/// </summary>
		private static InternalForce RecalculateToGravityAxis(Vector3D globForce, Vector3D globMoment, IMember1D member,
			double relPos)
		{
			var tm = member.GetTransformationMatrix(relPos);
			int index; double u;
			ISegment3D s3d = MemberBehavior.GetMemberAxis(member).GetActualSegment(
				relPos, out u, out index);

			Vector3D f = tm * globForce;
			Vector3D m = tm * globMoment;

			// For index -1 no sub-element is looked up, so the plain rotated moment is kept.
			if (index > -1)
			{
				Vector3D factualMoment = globMoment;
				Vector3D ecc = Vector3D.Zero;
				var e = member.SubElements.GetElement(index);
				if (e is IStandardShape1D ss1d)
				{
					ecc = ss1d.GetLocalGravityShiftOnShapeInRelPos(u);
					ecc = tm * ecc;
					// Cross product ecc × force; for example, force (0,0,10) with ecc (0,0.2,0)
					// gives (2,0,0), which is then subtracted from the moment.
					factualMoment = new Vector3D(
						-globForce.Y * ecc.Z + globForce.Z * ecc.Y,
						globForce.X * ecc.Z - globForce.Z * ecc.X,
						-globForce.X * ecc.Y + globForce.Y * ecc.X);
					factualMoment = globMoment - factualMoment;
				}

				m = tm * factualMoment;

			}
			return new InternalForce(
				-f.X, f.Y, f.Z, -m.X, m.Y, -m.Z);
		}

		/// <summary>
		/// Returns zero when there is no rib attribute; otherwise it interpolates linearly between
		/// start and end, so relPos 0.5 gives the midpoint.
		/// </summary>
		private static Vector3D GetAdditionalRibEccentricityOnElement(IElement1D el, double relPos)
		{
			var pointCollElem = el as IMemberAttributes;

			var p1 = Vector3D.Zero;
			var p2 = Vector3D.Zero;

			if (pointCollElem != null)
			{
				var ribAttribute = pointCollElem.GetAttribute<IElement1DRibInfoAttribute>();
				if (ribAttribute != null)
				{
					p1 = ribAttribute.InElementEccentricityStart;
					p2 = ribAttribute.InElementEccentricityEnd;
				}
			}

			return p1 + (p2 - p1) * relPos;
		}

		/// <summary>
		/// Recalculates list of loads to gravity axis
		/// </summary>
		/// <param name="listLip">List of load in points</param>
		/// <param name="structuralModel">Model</param>
		/// <returns>list of recalculated loads</returns>
		public static IList<ILoadInPoint> RecalculateToGravityAxis(IEnumerable<ILoadInPoint> listLip,
			IStructuralModel structuralModel)
		{
			var container = structuralModel.ContainerStorage.GetContainer<IMember1D>();

			var loads = new List<ILoadInPoint>();
			foreach (var lip in listLip)
			{
				var matcher = new LoadPointMatcher();
				matcher.lip = lip;
				double relPos = (lip.Load.Selection as IPointOnLine).RelativeDistance;
				int index;
				double u;
				// Takes the first member accepted by the matcher's afb predicate for this load.
				var mem = container.AsParallel().AsSequential().FirstOrDefault(matcher.afb);
				// With no matching member, the load is copied without any transformation.
				if (mem == null)
				{
					var lipCpy = lip.DeepClone();
					loads.Add(lipCpy);
					continue;
				}
				var tm = mem.GetTransformationMatrix(relPos) as Matrix44;
				var tm2 = mem.TransfMatrixToElementCoordinateSystem(relPos) as Matrix44;
				MemberBehavior.GetMemberAxis(mem).GetActualSegment(relPos, out u, out index);

				Vector3D force = new Vector3D(lip.ValueX, lip.ValueY, lip.ValueZ);
				Vector3D moment = new Vector3D(lip.MomentX, lip.MomentY, lip.MomentZ);

				Vector3D f = tm * force;
				Vector3D m = tm * moment;

				if (index > -1)
				{
					Vector3D factualMoment2 = moment;
					Vector3D ecc = Vector3D.Zero;
					var e = mem.SubElements.GetElement(index);
					var centroidShift = e.GetLocalCentroidShiftOnShapeInRelPos(u);
					// The shift correction runs for standard shapes, or when the centroid shift is
					// longer than 1e-5; ecc is then the gravity shift measured from the centroid.
					if (e is IStandardShape1D || !centroidShift.Magnitude.IsZero(1e-5))
					{
						ecc = e.GetLocalGravityShiftOnShapeInRelPos(u) - centroidShift;
						ecc = tm2 * ecc;
						var shiftMoment = new Vector3D(
							-force.Y * ecc.Z + force.Z * ecc.Y,
							force.X * ecc.Z - force.Z * ecc.X,
							-force.X * ecc.Y + force.Y * ecc.X);
						factualMoment2 = moment - shiftMoment;
					}

					m = tm * factualMoment2;
				}

				var lip2 = lip.DeepClone();
				// Values are reset and the direction is set to X before all six components are
				// written, so the clone carries exactly the transformed force and moment.
				lip2.ResetValues();
				lip2.SetLoadDirection(LoadDirection.X);
				lip2.SetValueX(f.X);
				lip2.SetValueY(f.Y);
				lip2.SetValueZ(f.Z);

				lip2.SetMomentX(m.X);
				lip2.SetMomentY(m.Y);
				lip2.SetMomentZ(m.Z);
				loads.Add(lip2);
			}

			return loads;
		}
	}
}
