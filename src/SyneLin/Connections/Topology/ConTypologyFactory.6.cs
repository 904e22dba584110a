/*
 * Classifies the joint around a set of connected beams and returns a ConTypology describing it.
 * The nearest beam becomes the bearing member and the other beams are its connected members. A
 * local frame is built from the bearing member's axis, how the other beams lie against it, and
 * which of its halfaxes they match. The other beams are then ordered in that frame and numbered.
 * The chosen beam, the other beams, the frame and the numbered order are stored in instance fields
 * before the instance itself is passed to ConTypologyCreator.GetDescription.
 */
using IdeaHelper;
using SyneLin.Connections.Interfaces;
using SyneLin.Connections.Model;
using PrideZa.ConDesignProposer.Common;
using PrideZa.ConDesignProposer.ConnectionProposing.Topology.Patterns;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using Point3D = System.Windows.Media.Media3D.Point3D;
using WpfVector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Topology
{
    /// <summary>
    /// Factory for getting classification typology
    /// </summary>
    public partial class ConTypologyFactory : IConTypologyFactory
    {
		/// <summary>
		/// Get classification typology
		/// </summary>
		/// <param name="model">SyneLin model</param>
		/// <param name="filter">Enumerable of member Ids</param>
		/// <returns>ClassifiedTypology</returns>
		public ConTypology ClassifyTypology(IConnectionModel model, IEnumerable<int> filter)
		{
			logger.LogDebug("Classifying typology");

			// A null filter keeps every non-null beam; otherwise only beams whose BeamIndex occurs
			// in the filter are kept.
			var beams = (filter == null) ? ConnectionHelper.GetConnectedBeams(model.Supported).Where(x => x != null) : ConnectionHelper.GetConnectedBeams(model.Supported).Where(x => x != null && filter.Contains(x.BeamIndex));

			ConTypology typology = new ConTypology();
			//if classification has failed return default typology
			var allBeams = beams.Select(x => new ClassifiedBeam(x)).ToArray();
			// With no beams, SelectNearestBeam is skipped, the bearing member stays null and the
			// empty default typology is returned below.
			classifiedBeam = allBeams.Length != 0 ? SelectNearestBeam(allBeams) : null;

			if (classifiedBeam == null)
			{
				logger.LogWarning("No beam to classify");
				return typology;
			}

			// The remaining beams are compared by reference, so the chosen beam is excluded even
			// when another beam has equal data.
			classifiedBeams = allBeams.Where(x => x != classifiedBeam).ToList();

			// Every beam needs its BeamLine before the angle, direction and projection steps below
			// read it.
			classifiedBeam.BeamLine = GetBeamLine(classifiedBeam);
			List<ClassifiedBeam> lst = classifiedBeams;
			if (lst != null)
			{
				lst.ForEach(delegate (ClassifiedBeam beam)
				{
					beam.BeamLine = GetBeamLine(beam);
				});
			}

			// This is the angle between the bearing member's first segment and global Z. An obtuse
			// angle is folded to its acute complement; for example, 2.5 rad becomes π − 2.5 ≈ 0.64
			// rad, while exactly π is left as is.
			double angle = CadMath.Angle(GeomOperation.Subtract(classifiedBeam.BeamLine[0].EndPoint, classifiedBeam.BeamLine[0].StartPoint), new Vector3D(0, 0, 1));
			if (CadMath.IsGreater(angle, Math.PI / 2, 1e-10))
			{
				if (CadMath.IsLess(angle, Math.PI, 1e-10))
				{
					angle = Math.PI - angle;
				}
			}

			angle = CadMath.NormalizeAngle(angle, Degrees10, "");

			// The halfaxis lists on the bearing member are filled here, so this must run before
			// they are matched and searched below.
			AssignHalfaxes(classifiedBeam, classifiedBeams);
			StraightLine colSL2 = classifiedBeam.ConnectedBeam.Centerline;
			WpfVector3D vectorY = colSL2.Direction;
			vectorY.Normalize();
			// The plane passes through the origin, with the bearing member's unit centerline
			// direction as its normal.
			Plane3D vectorPlane = new Plane3D();
			vectorPlane.PointOnPlane = new Point3D(0, 0, 0);
			vectorPlane.NormalVector = vectorY;
			Plane3D plane = vectorPlane;

			List<ClassifiedBeam> fromMemberList = new List<ClassifiedBeam>();
			List<ClassifiedBeam> parallelMemberList = new List<ClassifiedBeam>();
			List<ClassifiedBeam> verticalMemberList = new List<ClassifiedBeam>();
			for (int i = 0; i < classifiedBeams.Count; i++)
			{
				ClassifiedBeam member = classifiedBeams[i];
				Vector3D cmSl = (Vector3D)plane.NormalVector;

				var connectedEnd = new ConnectedBeam(null);
				connectedEnd.Line = member.BeamLine;
				StraightLine memberSl = ConnectionHelper.GetStraightLine(connectedEnd);
				Vector3D memberSlDir = (Vector3D)memberSl.Direction;

				Vector3D currentDir = memberSlDir.Normalize;

				// Subtracting the member's angle to the bearing axis from 90° measures how far it
				// is from perpendicular; for example, 88° gives 2°, which falls in the first list.
				// Members with |cos| = 1 are parallel; all others go to the third list.
				double currentAngle = Math.Acos(cmSl * currentDir);
				double currentAngleToVertiacal = Math.Abs(Math.PI / 2 - currentAngle);

				if (CadMath.IsLess(currentAngleToVertiacal, FiveDegreesInRadians, 1e-10))
				{
					fromMemberList.Add(member);
				}
				else if (CadMath.EqualsWitEps(Math.Abs(cmSl * currentDir), 1d, 1e-10))
				{
					parallelMemberList.Add(member);
				}
				else
				{
					verticalMemberList.Add(member);
				}
			}

			Vector3D normFilumberVect = new Vector3D();

			int minPar = parallelMemberList.Count;
			int minVert = verticalMemberList.Count;
			// If both lists are empty or there are fewer parallel members, +Y is used. If there
			// are more parallel members, −Y is used. On a tie, the sign whose angle to global +Z
			// is smaller wins; for example, with vectorY = (0,0,−1), angle1 = π and angle2 = 0, so
			// (0,0,1) is used.
			if ((minPar == 0 && minVert == 0) || minPar < minVert)
			{
				normFilumberVect = (Vector3D)vectorY;
			}
			else if (minPar > minVert)
			{
				normFilumberVect = (Vector3D)vectorY * -1d;
			}
			else if (minPar == minVert)
			{
				Vector3D normFilumberVect1 = (Vector3D)vectorY;
				Vector3D normFilumberVect2 = (Vector3D)WpfVector3D.Multiply(vectorY, -1d);
				Vector3D bottomCol = new Vector3D(0, 0, 1);
				double angle1 = Math.Acos(normFilumberVect1 * bottomCol);
				double angle2 = Math.Acos(normFilumberVect2 * bottomCol);
				if (CadMath.IsLess(angle1, angle2, 1e-10))
				{
					normFilumberVect = (Vector3D)vectorY;
				}
				else
				{
					normFilumberVect = (Vector3D)vectorY * -1d;
				}
			}

			// Rounding to 1e-12 removes floating noise before the vector becomes a frame axis.
			normFilumberVect = CadMath.Rounded(normFilumberVect, 1e-12);

			List<(ClassifiedBeam, Halfaxis, bool)> lstFilumberSides = new List<(ClassifiedBeam, Halfaxis, bool)>();
			List<(ClassifiedBeam, Halfaxis, bool)> lstMemberSides = new List<(ClassifiedBeam, Halfaxis, bool)>();
			List<(ClassifiedBeam, Halfaxis, bool)> lstToSides = new List<(ClassifiedBeam, Halfaxis, bool)>();
			foreach (ClassifiedBeam member in classifiedBeams)
			{
				Vector3D pointMbr = ProjectBeamDirection(plane, member);
				IPolyLine3D column = classifiedBeam.ConnectedBeam.Line;

				// Each member is recorded only in the first tier it matches: primary, then
				// secondary, then tertiary.
				if (!TryMatchHalfaxis(member, pointMbr, column, classifiedBeam.PrimaryHalfaxes, ref lstFilumberSides))
				{
					if (!TryMatchHalfaxis(member, pointMbr, column, classifiedBeam.SecondaryHalfaxes, ref lstMemberSides))
					{
						TryMatchHalfaxis(member, pointMbr, column, classifiedBeam.TertiaryHalfaxes, ref lstToSides);
					}
				}
			}

			// Tiers are tried in the same order, and Prim1 is used when no tier yields a halfaxis.
			Halfaxis filumberSide = ChooseHalfaxis(lstFilumberSides, classifiedBeam);
			if (filumberSide == Halfaxis.NotSet)
			{
				filumberSide = ChooseHalfaxis(lstMemberSides, classifiedBeam);
				if (filumberSide == Halfaxis.NotSet)
				{
					filumberSide = ChooseHalfaxis(lstToSides, classifiedBeam);
				}

				if (filumberSide == Halfaxis.NotSet)
				{
					filumberSide = Halfaxis.Prim1;
				}
			}

			// The selected halfaxis is looked up across all tiers in order. If none carries it,
			// FirstOrDefault gives a default tuple, and its vector becomes the Y axis.
			IEnumerable<ValueTuple<Halfaxis, Vector3D>> orderedSides = classifiedBeam.PrimaryHalfaxes;
			bool fromSidesList = classifiedBeam.SecondaryHalfaxes != null && classifiedBeam.SecondaryHalfaxes.Count > 0;

			if (fromSidesList)
			{
				orderedSides = orderedSides.Concat(classifiedBeam.SecondaryHalfaxes);
			}

			if (classifiedBeam.TertiaryHalfaxes != null && classifiedBeam.TertiaryHalfaxes.Count > 0)
			{
				orderedSides = orderedSides.Concat(classifiedBeam.TertiaryHalfaxes);
			}

			var selectedSide = orderedSides.FirstOrDefault(a => a.Item1 == filumberSide);
			Vector3D secColYVect = selectedSide.Item2;

			// The cross product of the X and Y candidates gives a Z candidate in either sign. Both
			// signs are scored against the other beams.
			Vector3D memberXVect = CadMath.GetCrossVector(normFilumberVect, secColYVect);

			var rotZMin = new ValueTuple<Vector3D, double>(memberXVect, 0d);
			var rotZMax = new ValueTuple<Vector3D, double>(-1d * memberXVect, 0d);

			CountPerpendicularBeams(classifiedBeams, ref rotZMin);
			CountPerpendicularBeams(classifiedBeams, ref rotZMax);

			double minA = rotZMin.Item2;
			double maxA = rotZMax.Item2;
			Vector3D localZ;
			// On equal scores the unnegated cross vector is kept; otherwise the higher score wins.
			if (minA == maxA)
			{
				localZ = rotZMin.Item1;
			}
			else
			{
				localZ = (minA > maxA) ? rotZMin.Item1 : rotZMax.Item1;
			}

			localZ = CadMath.Rounded(localZ, 1e-12);

			// The frame is stored in the field and used both to classify the members here and for
			// later reads through this instance.
			transformation = new Matrix44(normFilumberVect, secColYVect, localZ);

			// Members are sorted by the position value from ClassifyBeams, and part ids are
			// assigned 1, 2, … in that order.
			var orderedMembers = ClassifyBeams(transformation, classifiedBeams)
											.OrderBy(a => a.Item1).ToList();

			orderedBeams = new List<ValueTuple<int, int, string, ClassifiedBeam>>(orderedMembers.Count);
			for (int n = 0; n < orderedMembers.Count; n++)
			{
				var ordered = orderedMembers[n];
				orderedBeams.Add(new ValueTuple<int, int, string, ClassifiedBeam>(n + 1, ordered.Item1, ordered.Item2, ordered.Item3));
			}

			// The bearing member always gets part id 0, so it stays separate from connected
			// members, which start at 1.
			typology.BearingMember.PartId = 0;
			typology.BearingMember.Rotation = angle;
			typology.BearingMember.ContinuityType = ConnectionHelper.IsContinous(classifiedBeam.ConnectedBeam) ? ContinuityType.Continuous : ContinuityType.NonContinuous;
			typology.BearingMember.CssData = BuildCssData(classifiedBeam.ConnectedBeam);
			typology.BearingMember.Orientation.Halfaxis = classifiedBeam.Halfaxis;
			typology.BearingMember.Profile = classifiedBeam.ConnectedBeam.Profile;
			typology.BearingMember.TypProfile = (int)classifiedBeam.ConnectedBeam.TypeShape;

			List<ConnectedMemberData> members = new List<ConnectedMemberData>(orderedBeams.Count);
			int index = 0;
			while (index < orderedBeams.Count)
			{
				var entry = orderedBeams[index];
				// Each ordered entry is matched back to the beam list by BeamId, and the method
				// fails if no match exists.
				ClassifiedBeam member = classifiedBeams.Find(x => x.BeamId == entry.Item4.BeamId);
				if (member == null)
				{
					throw new InvalidOperationException("Beam " + entry.Item4.ConnectedBeam.Name + " was not classified");
				}

				ConnectedMemberData mbr = new ConnectedMemberData();
				mbr.Position = entry.Item2;
				mbr.PartId = entry.Item1;
				mbr.TypProfile = (int)member.ConnectedBeam.TypeShape;
				mbr.Material = member.ConnectedBeam.Material.Name;
				mbr.ContinuityType = ConnectionHelper.IsContinous(member.ConnectedBeam) ? ContinuityType.Continuous : ContinuityType.NonContinuous;
				mbr.CssData = BuildCssData(member.ConnectedBeam);
				mbr.Orientation.Halfaxis = GetBeamHalfaxis(member).Item1;
				mbr.Profile = member.ConnectedBeam.Profile;
				// Only the first item of the connection direction found between the bearing member
				// and this member is kept.
				mbr.ConnectionDirection = FindConnectionDirection(classifiedBeam, member).Item1;
				members.Add(mbr);
				index++;
			}

			typology.ConnectedMembers = members;
			// The description is built last, after every field and member list above has been set.
			typology.Description = ConTypologyCreator.GetDescription(this);

			logger.LogDebug("Topology classified", typology);

			return typology;
		}
	}
}
