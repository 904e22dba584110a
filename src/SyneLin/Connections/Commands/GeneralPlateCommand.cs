/*
 * Builds general plates for a steel connection from an IGeneralPlateParam and returns them as a
 * list of IPlate. Execute picks one of three ways to place a plate: at the joint point, by an
 * explicit coordinate system, or relative to a source plate, optionally tied to a member. In the
 * last case, ResolvePlateFrames creates one plate, or a plate and its mirror, together with their
 * starting frames. Execute then adjusts those frames for the web mode. CreateBasePlate builds each
 * outline in local coordinates, and the polygon converter serves it. Every plate ends in
 * CreateCommonPlatePart, which sets up welds to the source plate and stamps the IsCopy flag.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;

using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Mathematics;
using GALVENO.StructModel.Libraries.Material;

using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

using ClipperLib;

using WM = System.Windows.Media.Media3D;
using Polyline = SyneLin.GeometricItems.Polyline;
using Segment = SyneLin.GeometricItems.Segment;
using SegmentType = SyneLin.GeometricItems.SegmentType;


namespace SyneLin.Connections.Commands
{
	/// <summary>
	/// Script command that turns one general plate parameter set into connection plates. All state
	/// is passed through the static helpers, so the class holds no per-call data.
	/// </summary>
	[Guid("A7418C52-367A-4A88-91F6-D163335400AA")]
	public sealed class GeneralPlateCommand : ConnectionCommandBase
	{
		internal static readonly char[] WhitespaceChars = new char[] { ' ' };

		#region Implementation of IScriptCommand

		/// <summary>
		/// Entry point for the script engine. It forwards to Execute, so the returned object is
		/// always the plate list.
		/// </summary>
		public override object ExecuteCommand(IScriptExecutionContext context, object param, IConnectionModel model)
		{
			return Execute(context, param, model);
		}
		#endregion

		/// <summary>
		/// Returns one plate for Joint and CoordSys placement. For Member and Plate placement it
		/// returns one or two plates, the second when LocLocation is BothSides. Throws
		/// ArgumentException for a wrong parameter type or a missing source plate, and
		/// ArgumentOutOfRangeException for unknown placement codes.
		/// </summary>
		public static IList<IPlate> Execute(IScriptExecutionContext context, object param, IConnectionModel model)
		{
			IGeneralPlateParam genPlateParam = param as IGeneralPlateParam;
			if (genPlateParam == null)
			{
				throw new ArgumentException("Param must be IGeneralPlateParam type");
			}

			PlateRelatedTo genPlateType = genPlateParam.LocRelatedTo;

			// Only the placements that hang on a source plate need these checks, so they run
			// before any plate is created.
			switch (genPlateType)
			{
				case PlateRelatedTo.Joint:
				case PlateRelatedTo.CoordSys:
					break;
				default:
					IPlate srcPlate = genPlateParam.LocPlate as IPlate;
					if (srcPlate == null)
					{
						throw new ArgumentException("SrcPlate is null");
					}

					// When the source plate belongs to a connected beam, the beam is rebuilt first
					// so its plate geometry is current before outlines and frames are read from
					// it.
					IConnectedBeam srcPlateBeam = srcPlate.Assembly as IConnectedBeam;
					if (srcPlateBeam != null)
					{
						ConnectedBeamTools.Rebuild(srcPlateBeam);
					}

					// A circular plate combined with any weld type is rejected up front with a
					// named error, rather than after plates have been built.
					if (genPlateParam.Shape == PlateShapeCode.Circle && genPlateParam.Weld.WeldType != WeldTypeCode.None)
					{
						throw new ArgumentException(string.Format(ConnectionErrorMessage.CircularPlateCantBeWelded, genPlateParam.Name));
					}
					break;
			}

			IMaterial material = null;
			Matrix44 gm = null;
			Matrix44 gmm = null;
			ISegment3D support = null;
			ISegment3D memberSupport = null;
			IPlate plate;

			// The material is looked up once here for the Joint and CoordSys plates;
			// ResolvePlateFrames does its own lookup for its plates.
			material = context.GetMaterialByName(genPlateParam.PlateMaterialName);
			switch (genPlateType)
			{
				case PlateRelatedTo.Joint:

					{
						plate = CreateBasePlate(context, genPlateParam, model, false);
						plate.PartType = ConnectionPartType.GeneralPlate;
						plate.Thickness = genPlateParam.Thickness;
						plate.Material = material;

						IPoint3D genPlateCoord = genPlateParam.LocJointPoint.ToIPoint3D();

						IPoint3D genPlateLocation = genPlateCoord;
						genPlateLocation.X += context.ConnectionPointLCS.Origin.X;

						IPoint3D genPlateOrigin = genPlateCoord;
						genPlateOrigin.Y += context.ConnectionPointLCS.Origin.Y;

						IPoint3D genPlateReference = genPlateCoord;
						genPlateReference.Z += context.ConnectionPointLCS.Origin.Z;

						// The frame starts unrotated at the joint coordinate and is then turned by
						// each non-zero angle. The order is Z, then Y, then X, and changing it
						// would change the final orientation, because each Rotate acts on the
						// already rotated matrix.
						Matrix44 genPlateGeometry = new Matrix44 { Origin = new Point3D(genPlateCoord) };

						if (!genPlateParam.LocJointRotation.Z.IsZero(1e-9))
						{
							genPlateGeometry.Rotate(genPlateParam.LocJointRotation.Z, Axis.Z);
						}

						if (!genPlateParam.LocJointRotation.Y.IsZero(1e-9))
						{
							genPlateGeometry.Rotate(genPlateParam.LocJointRotation.Y, Axis.Y);
						}

						if (!genPlateParam.LocJointRotation.X.IsZero(1e-9))
						{
							genPlateGeometry.Rotate(genPlateParam.LocJointRotation.X, Axis.X);
						}

						plate.LCS = genPlateGeometry;
					}
					break;

				case PlateRelatedTo.Member:
				case PlateRelatedTo.Plate:
					// Creates the plate, the optional mirror plate and the list that is returned.
					// gm and gmm are their starting frames; gmm is null unless LocLocation is
					// BothSides.
					ResolvePlateFrames(context, genPlateParam, model, out plate, out IPlate plateMirror, out IList<IPlate> auxPlates, out gm, out gmm);

					// stiffener rotation
					var srcPlate = genPlateParam.LocPlate as IPlate;
					// A quarter turn that stands a stiffener upright on the source plate; its sign
					// picks which face the plate stands on.
					double stiffRotationX = Math.PI / 2d;
					double orientation = genPlateParam.LocRotation;
					double inclination = genPlateParam.LocPitch;
					switch (genPlateParam.LocType)
					{
						// The plate stands on the source plate, and stiffWidth is half the source
						// thickness, used to offset the plate to a face. Negating both the angle
						// and the offset moves the plate to the opposite face.
						case ConnectionPartType.GeneralPlateWithWeb:
							var stiffWidth = srcPlate.Thickness / 2;
							// Longitudinal stiffeners pair a negated side with negated orientation
							// and pitch. Other plates with web negate the angles on the first
							// BothSides plate instead, and on RightSide they flip only the side.
							if (genPlateParam is IMemberLongitudinalStiffenerParam)
							{
								if (genPlateParam.LocLocation == PositionCode.BothSides)
								{
									Create2SidePlateGeometry(genPlateType, srcPlate, stiffWidth, stiffRotationX, orientation, inclination, ref gm);
									plate.LCS = gm;

									stiffRotationX *= -1;
									stiffWidth *= -1;

									// The mirror gets the flipped side with both angles negated,
									// so the pair is symmetric about the source plate.
									Create2SidePlateGeometry(genPlateType, srcPlate, stiffWidth, stiffRotationX, -1.0 * orientation, -1.0 * inclination, ref gmm);
									plateMirror.LCS = gmm;
								}
								else if (genPlateParam.LocLocation == PositionCode.RightSide)
								{
									stiffRotationX *= -1;
									stiffWidth *= -1;

									Create2SidePlateGeometry(genPlateType, srcPlate, stiffWidth, stiffRotationX, -1.0 * orientation, -1.0 * inclination, ref gm);
									plate.LCS = gm;
								}
								else
								{
									Create2SidePlateGeometry(genPlateType, srcPlate, stiffWidth, stiffRotationX, orientation, inclination, ref gm);
									plate.LCS = gm;
								}
							}
							else
							{
								if (genPlateParam.LocLocation == PositionCode.BothSides)
								{
									Create2SidePlateGeometry(genPlateType, srcPlate, stiffWidth, stiffRotationX, -1.0 * orientation, -1.0 * inclination, ref gm);
									plate.LCS = gm;

									stiffRotationX *= -1;
									stiffWidth *= -1;

									Create2SidePlateGeometry(genPlateType, srcPlate, stiffWidth, stiffRotationX, orientation, inclination, ref gmm);
									plateMirror.LCS = gmm;
								}
								else
								{
									if (genPlateParam.LocLocation == PositionCode.RightSide)
									{
										stiffRotationX *= -1;
										stiffWidth *= -1;
									}

									Create2SidePlateGeometry(genPlateType, srcPlate, stiffWidth, stiffRotationX, orientation, inclination, ref gm);
									plate.LCS = gm;
								}
							}
							break;

						case ConnectionPartType.GeneralPlateWithoutWeb:
							// With a member, the edge to sit on is found from the geometry.
							// Without one, PlateEdgeInx picks the edge directly.
							IConnectedBeam connectedBeam = genPlateParam.LocMember;
							IPolyLine3D polyLine = srcPlate.Geometry.Outline;

							if (connectedBeam != null)
							{
								ISegment3D firstSegment = null;
								ISegment3D secondSegment = null;
								int positionIndex = 0;
								int? mirrorIndex = null;
								IPolyLine3D contour = srcPlate.Geometry.Outline;
								IEnumerable<ISegment3D> segments = contour.Segments;
								StraightLine memberLine = connectedBeam.GetStraightLine();
								// beginPlane passes through the member line point, normal to the
								// member direction. endPlane passes through the connection point
								// and faces the other way. The contour edges they cut give the
								// center edge and the end edge.
								Plane3D beginPlane = new Plane3D(memberLine.Point, memberLine.Direction);
								Plane3D endPlane = new Plane3D(model.GetConnectionPoint().ToMediaPoint(), -memberLine.Direction);
								// For a curved member, the direction of its first reference
								// segment replaces the straight-line direction in both planes.
								if (ConnectedBeamTools.IsCurved(connectedBeam))
								{
									ISegment3D firstAxisSegment = connectedBeam.ReferenceLine[0];
									WM.Vector3D axisDir = firstAxisSegment.EndPoint.ToMediaPoint() - firstAxisSegment.StartPoint.ToMediaPoint();
									beginPlane = new Plane3D(memberLine.Point, axisDir);
									endPlane = new Plane3D(model.GetConnectionPoint().ToMediaPoint(), -axisDir);
								}

								ISegment3D centerSegment = GeomOperation.FindIntersectedSegment(segments, beginPlane);
								int centerIndex = contour.Segments.IndexOf(centerSegment);
								ISegment3D endSegment = GeomOperation.FindIntersectedSegment(segments, endPlane);
								int endIndex = contour.Segments.IndexOf(endSegment);

								// A plane through the beam origin with the source plate Y axis as
								// normal is tested in both directions to find the two side edges.
								Plane3D sidePlane = new Plane3D(connectedBeam.LCS.Origin.ToMediaPoint(), srcPlate.LCS.AxisY.ToMediaVector());
								firstSegment = GeomOperation.FindIntersectedSegment(segments, sidePlane);
								sidePlane.NormalVector = -sidePlane.NormalVector;
								secondSegment = GeomOperation.FindIntersectedSegment(segments, sidePlane);

								// The contour is walked starting at the end edge, and whichever
								// side edge comes first is the near one. Example: with 4 edges and
								// endIndex 2, the order is 2, 3, 0, 1.
								ISegment3D nearSegment = segments.Skip(endIndex).Concat(segments.Take(endIndex)).ToList().First(seg => seg == firstSegment || seg == secondSegment);
								ISegment3D farSegment = nearSegment == firstSegment ? secondSegment : firstSegment;
								int nearIndex = contour.Segments.IndexOf(nearSegment);
								int farIndex = contour.Segments.IndexOf(farSegment);

								// LeftSide uses the near edge, RightSide the far edge and Center
								// the edge cut by beginPlane. BothSides places the main plate on
								// the near edge and the mirror on the far edge.
								switch (genPlateParam.LocLocation)
								{
									case PositionCode.LeftSide:
										positionIndex = nearIndex;
										break;
									case PositionCode.RightSide:
										positionIndex = farIndex;
										break;
									case PositionCode.Center:
										positionIndex = centerIndex;
										break;
									case PositionCode.BothSides:
										positionIndex = nearIndex;
										mirrorIndex = farIndex;
										break;
									default:
										throw new ArgumentOutOfRangeException();
								}

								PositionOnSegment(genPlateParam, positionIndex, ref support, ref gm);
								if (mirrorIndex.HasValue)
								{
									// The mirror takes the origin found on its own edge but copies
									// the main plate axes with Y reversed, which flips it onto the
									// other side of that edge.
									PositionOnSegment(genPlateParam, mirrorIndex.Value, ref memberSupport, ref gmm);
									gmm.AxisX = gm.AxisX;
									gmm.AxisY = gm.AxisY;
									gmm.AxisZ = gm.AxisZ;
									gmm.AxisY = gmm.AxisY * -1d;
								}

								// The pitch turns the plate about its own X axis. For RightSide
								// the angle is negated, so a given pitch tilts the same way seen
								// from the member.
								if (!genPlateParam.LocPitch.IsZero(1e-9))
								{
									double angle = genPlateParam.LocPitch;
									if (genPlateParam.LocLocation == PositionCode.RightSide)
									{
										gm.Rotate(-1d * angle, gm.AxisX);
									}
									else
									{
										gm.Rotate(angle, gm.AxisX);
									}

									if (gmm != null)
									{
										gmm.Rotate(-angle, gm.AxisX);
									}
								}
							}
							else
							{
								// The edge index is clamped into range. Example: -3 becomes 0, and
								// 7 on a 4-edge outline becomes 3.
								int positionIndex = genPlateParam.PlateEdgeInx;
								if (positionIndex < 0)
								{
									positionIndex = 0;
								}
								else if (positionIndex >= polyLine.Segments.Count)
								{
									positionIndex = polyLine.Segments.Count - 1;
								}

								support = polyLine[positionIndex];
								memberSupport = support;
								// The origin moves to the start of the chosen edge, then
								// LocXposition further along the edge's unit direction. The pitch
								// turns the plate about that direction.
								gm.Origin = support.StartPoint.ToMediaPoint().ToIPoint3D();

								Vector3D pdir = GeomOperation.Subtract(support.EndPoint, support.StartPoint);
								Vector3D supportDir = pdir.Normalize;
								gm.Origin = GeomOperation.Add(gm.Origin, supportDir * genPlateParam.LocXposition);
								if (!genPlateParam.LocPitch.IsZero(1e-9))
								{
									gm.Rotate(genPlateParam.LocPitch, supportDir);
								}
							}

							plate.LCS = gm;
							if (plateMirror != null)
							{
								plateMirror.LCS = gmm;
							}
							break;

						case ConnectionPartType.GeneralPlateBesideWeb:
							// The offset places the plate face against the source plate face: half
							// of each thickness. Example: source 10 and plate 8 give 9. The plate
							// thickness was already set in ResolvePlateFrames.
							double pos = (srcPlate.Thickness + plate.Thickness) / 2d;

							// For BothSides the mirror is offset by the same distance in the
							// opposite Z direction, and both plates get the same in-plane rotation
							// about their own Z.
							if (genPlateParam.LocLocation == PositionCode.BothSides)
							{
								gm.Origin = GeomOperation.Add(gm.Origin, gm.AxisZ.Normalize * pos);
								pos *= -1;
								gmm.Origin = GeomOperation.Add(gmm.Origin, gmm.AxisZ.Normalize * pos);

								if (!genPlateParam.LocRotation.IsZero(1e-9))
								{
									gm.Rotate(genPlateParam.LocRotation, gm.AxisZ);
									gmm.Rotate(genPlateParam.LocRotation, gmm.AxisZ);
								}

								plate.LCS = gm;
								plateMirror.LCS = gmm;
							}
							else
							{
								if (genPlateParam.LocLocation == PositionCode.RightSide)
								{
									pos *= -1;
								}

								gm.Origin = GeomOperation.Add(gm.Origin, gm.AxisZ.Normalize * pos);
								if (!genPlateParam.LocRotation.IsZero(1e-9))
								{
									gm.Rotate(genPlateParam.LocRotation, gm.AxisZ);
								}

								plate.LCS = gm;
							}
							break;

						default:
							throw new ArgumentOutOfRangeException();
					}

					// Only WithoutWeb plates pass a support edge on, since only that weld path
					// uses one; the other modes weld without it.
					CreateCommonPlatePart(context, genPlateParam, model, ref plate, support);
					if (plateMirror != null)
					{
						if (genPlateParam.LocType == ConnectionPartType.GeneralPlateWithoutWeb)
						{
							CreateCommonPlatePart(context, genPlateParam, model, ref plateMirror, memberSupport);
						}
						else
						{
							CreateCommonPlatePart(context, genPlateParam, model, ref plateMirror, null);
						}
					}

					// Names are generated for the whole set. Stiffener plates then get the
					// parameter name as a prefix, joined with an underscore when a generated name
					// exists.
					PlateExtensions.GenerateNames(auxPlates, null);
					if (genPlateParam is IMemberLongitudinalStiffenerParam)
					{
						if (!string.IsNullOrEmpty(genPlateParam.Name))
						{
							foreach (var item in auxPlates)
							{
								item.Name = genPlateParam.Name + (string.IsNullOrEmpty(item.Name) ? string.Empty : "_" + item.Name);
							}
						}
					}

					// create separately "negative" plates
					if (genPlateParam.PlateType == PlateType.Negative)
					{
						auxPlates.ForEach(n => n.PartType = n.PartType | ConnectionPartType.Negative);
					}
					// This branch returns early, so the common finishing step after the switch
					// runs only for Joint and CoordSys plates.
					return auxPlates;

				case PlateRelatedTo.CoordSys:
					{
						plate = CreateBasePlate(context, genPlateParam, model, false);

						// CoordSystem is read as twelve numbers: the origin, then the X, Y and Z
						// axis vectors, three values each.
						double[] ncs = genPlateParam.CoordSystem.ToArray();

						Matrix44 ncsPlane = new Matrix44(new WM.Point3D(ncs[0], ncs[1], ncs[2]), new Vector3D(ncs[3], ncs[4], ncs[5]), new Vector3D(ncs[6], ncs[7], ncs[8]), new Vector3D(ncs[9], ncs[10], ncs[11]));
						plate.PartType = ConnectionPartType.GeneralPlate;
						plate.Thickness = genPlateParam.Thickness;
						plate.Material = material;
						plate.LCS = ncsPlane;
						break;
					}
				default:
					throw new ArgumentOutOfRangeException();
			}

			// Joint and CoordSys plates get no support edge. For Joint, CreateCommonPlatePart also
			// creates no weld.
			CreateCommonPlatePart(context, genPlateParam, model, ref plate, null);

			if (genPlateParam.PlateType == PlateType.Negative)
			{
				plate.PartType = plate.PartType | ConnectionPartType.Negative;
			}

			List<IPlate> parts = new List<IPlate>();
			parts.Add(plate);

			return parts;
		}

		/// <summary>
		/// Builds the plate or plates and their frames for Member and Plate placement. gm and gmm
		/// start equal; Execute then changes them according to the web mode.
		/// </summary>
		internal static void ResolvePlateFrames(IScriptExecutionContext context, IGeneralPlateParam genPlateParam, IConnectionModel model,
			out IPlate plate, out IPlate plateMirror, out IList<IPlate> auxPlates,
			out Matrix44 gm, out Matrix44 gmm)
		{
			// A WithoutWeb plate on the right side uses the mirrored rectangle, which swaps its
			// two side extents.
			if (genPlateParam.LocType == ConnectionPartType.GeneralPlateWithoutWeb && genPlateParam.LocLocation == PositionCode.RightSide)
			{
				plate = CreateBasePlate(context, genPlateParam, model, true);
			}
			else
			{
				plate = CreateBasePlate(context, genPlateParam, model, false);
			}

			plateMirror = null;

			auxPlates = new List<IPlate>();
			auxPlates.Add(plate);

			if (genPlateParam.LocLocation == PositionCode.BothSides)
			{
				if (genPlateParam.LocType == ConnectionPartType.GeneralPlateWithoutWeb)
				{
					plateMirror = CreateBasePlate(context, genPlateParam, model, true);
				}
				else
				{
					plateMirror = CreateBasePlate(context, genPlateParam, model, false);
				}

				auxPlates.Add(plateMirror);
			}

			IPlate srcPlate = genPlateParam.LocPlate as IPlate;
			foreach (var item in auxPlates)
			{
				// Stiffener plates keep LocType as their part type. Other plates keep it too,
				// except WithoutWeb, which becomes GeneralPlate.
				if (genPlateParam is IMemberLongitudinalStiffenerParam)
				{
					item.PartType = genPlateParam.LocType;
				}
				else
				{
					item.PartType = genPlateParam.LocType == ConnectionPartType.GeneralPlateWithoutWeb ? ConnectionPartType.GeneralPlate : genPlateParam.LocType;
				}

				// A zero thickness, within 1e-9, means the plate inherits the source plate
				// thickness.
				item.Thickness = genPlateParam.Thickness.IsZero(1e-9) ? srcPlate.Thickness : genPlateParam.Thickness;
				item.Material = context.GetMaterialByName(genPlateParam.PlateMaterialName);
			}

			IPoint3D gl;
			Vector3D axisX;
			Vector3D axisY;
			Vector3D axisZ;

			// create plates related to member
			if (genPlateParam.LocRelatedTo == PlateRelatedTo.Member)
			{
				IConnectedBeam member = genPlateParam.LocMember;

				// An ending member measures PositionOnRefLine along the reversed reference line,
				// so the position is counted from the other end of the member.
				if (ConnectedBeamTools.IsEnding(member))
				{
					gl = GeomOperation.GetPointOnPolyLine(GeomOperation.Reverse(member.ReferenceLine), member.PositionOnRefLine);
				}
				else
				{
					gl = GeomOperation.GetPointOnPolyLine(member.ReferenceLine, member.PositionOnRefLine);
				}

				// The point is moved into the source plate's local system, its Z set to zero and
				// moved back, which drops it onto the source plate plane.
				gl = srcPlate.LCS.TransformToLCS(gl);
				gl.Z = 0d;
				gl = srcPlate.LCS.TransformToGCS(gl);

				// The frame uses the member axis as X and the plate normal as Z.
				Vector3D aux = member.LCS.AxisX;
				axisX = aux.Normalize;
				aux = srcPlate.LCS.AxisZ;
				axisZ = aux.Normalize;
				// AxisY is the cross product of the plate normal and the member axis, which gives
				// a right-handed frame lying in the plate.
				axisY = axisZ * axisX;
			}
			else
			{
				// Without a member, the frame copies the source plate axes, and the origin is the
				// source plate origin in global coordinates.
				if (genPlateParam.LocType == ConnectionPartType.GeneralPlateWithoutWeb)
				{
					gl = new Point3D();
					gl = srcPlate.LCS.TransformToGCS(gl);
				}
				else
				{
					gl = srcPlate.LCS.Origin;
				}

				axisX = srcPlate.LCS.AxisX;
				axisY = srcPlate.LCS.AxisY;
				axisZ = srcPlate.LCS.AxisZ;
			}

			// The offsets are applied along the frame axes just chosen, X first, then Y.
			if (genPlateParam.LocXposition != 0d)
			{
				gl = GeomOperation.Add(gl, axisX * genPlateParam.LocXposition);
			}

			if (genPlateParam.LocYposition != 0d)
			{
				gl = GeomOperation.Add(gl, axisY * genPlateParam.LocYposition);
			}

			gm = new Matrix44(gl, axisX, axisY, axisZ);

			// The mirror frame is a separate matrix with equal values, so later rotations of one
			// do not move the other.
			if (genPlateParam.LocLocation == PositionCode.BothSides)
			{
				gmm = new Matrix44(gl, axisX, axisY, axisZ);
			}
			else
			{
				gmm = null;
			}
		}

		// creates the plate with its outline, placed in the origin
		internal static IPlate CreateBasePlate(IScriptExecutionContext context, IGeneralPlateParam genPlateParam, IConnectionModel model, bool mirrorPlate = false)
		{
			// The outline is built around the local origin with an identity LCS. Callers set the
			// real LCS afterwards, and CreateCommonPlatePart applies it to the geometry.
			double radius;
			IPlate plate = new Plate();
			IRegion3D plateGeometry = plate.Geometry;
			IPolyLine3D plateContour = plateGeometry.Outline;
			var plateShape = genPlateParam.Shape;

			switch (plateShape)
			{
				case PlateShapeCode.Rectangular:
					double width = genPlateParam.Width;
					double fromcx = genPlateParam.Xc;
					double widthFromCenter = genPlateParam.Yc;
					double minusWidthHalf = genPlateParam.St;

					// Mirroring swaps St and Yc, so the two side extents trade places. Example:
					// Width 100, Xc 50, Yc 30, St 20 give x from -100 to 50 and y from -20 to 30;
					// mirrored, y runs from -30 to 20. WithoutWeb plates placed on both sides keep
					// the unswapped outline.
					if (mirrorPlate)
					{
						if (!(genPlateParam.LocType == ConnectionPartType.GeneralPlateWithoutWeb && genPlateParam.LocLocation == PositionCode.BothSides))
						{
							(minusWidthHalf, widthFromCenter) = (widthFromCenter, minusWidthHalf);
						}
					}

					Point3D gp1 = new Point3D(-width, -minusWidthHalf, 0);
					Point3D gp2 = new Point3D(fromcx, -minusWidthHalf, 0);
					Point3D gp3 = new Point3D(fromcx, widthFromCenter, 0);
					Point3D gp4 = new Point3D(-width, widthFromCenter, 0);

					plateContour.Add(new LineSegment3D(gp1, gp2));
					plateContour.Add(new LineSegment3D(gp2, gp3));
					plateContour.Add(new LineSegment3D(gp3, gp4));
					plateContour.Add(new LineSegment3D(gp4, gp1));
					break;

				case PlateShapeCode.Circle:
					// The circle of radius Width is built from two half arcs, each through three
					// of the four axis points.
					radius = genPlateParam.Width;
					Point3D pp1 = new Point3D(radius, 0, 0);
					Point3D pp2 = new Point3D(0, radius, 0);
					Point3D pp3 = new Point3D(-radius, 0, 0);
					Point3D pp4 = new Point3D(0, -radius, 0);

					ArcSegment3D pa1 = new ArcSegment3D(pp1, pp2, pp3);
					ArcSegment3D pa2 = new ArcSegment3D(pp3, pp4, pp1);

					plateContour.Add(pa1);
					plateContour.Add(pa2);
					break;

				case PlateShapeCode.Polygon:
					// A custom outline with fewer than three items converts to null and leaves the
					// contour empty.
					var gpc = GetPolylineGraphycsFromPolyline(genPlateParam.CustomGeometry.Outline);
					if (gpc != null)
					{
						foreach (var f in gpc.Segments)
						{
							plateContour.Add(f);
						}

						plateContour.Close();
					}

					if (genPlateParam.CustomGeometry.Openings != null)
					{
						foreach (var item in genPlateParam.CustomGeometry.Openings)
						{
							var it = GetPolylineGraphycsFromPolyline(item);
							if (it != null)
							{
								// Clockwise openings are reversed, so no opening is added
								// clockwise.
								if (GeomOperation.GetOrientation(it, new Matrix44(), 2).IsClockwise)
								{
									it = GeomOperation.Reverse(it);
								}

								plateGeometry.Openings.Add(it);
							}
						}
					}
					break;

				default:
					throw new ArgumentOutOfRangeException();
			}

			plate.Parameters = genPlateParam;
			plate.LCS = new Matrix44();
			// The factory returns the plate that is used from here on, so the local reference is
			// replaced.
			plate = model.Factory.CreatePlate(context, plate);

			return plate;
		}

		/// <summary>
		/// Stands a plate on the source plate. It turns the plate by stiffRotationX about the
		/// source X axis and shifts it by -stiffWidth along the source normal. Member placement
		/// adds a quarter turn about that normal. Orientation is then applied about the plate's own
		/// Y axis and inclination about its own X axis. The order matters because each Rotate uses
		/// the current axes.
		/// </summary>
		private static void Create2SidePlateGeometry(PlateRelatedTo genPlateType, IPlate srcPlate, double stiffWidth, double stiffRotationX, double orientation, double inclination, ref Matrix44 gm)
		{
			gm.Rotate(stiffRotationX, srcPlate.LCS.AxisX);

			Vector3D srcAxisZ = srcPlate.LCS.AxisZ;
			// Example: a source thickness of 10 gives stiffWidth 5 and a shift of -5 along Z. The
			// negated width gives +5, which puts the plate on the other face.
			Vector3D shift = srcAxisZ.Normalize * -stiffWidth;
			gm.Origin = GeomOperation.Add(gm.Origin, shift);

			if (genPlateType == PlateRelatedTo.Member)
			{
				gm.Rotate(Math.PI / 2, srcPlate.LCS.AxisZ);
			}

			if (!orientation.IsZero(1e-9))
			{
				gm.Rotate(orientation, gm.AxisY);
			}

			if (!inclination.IsZero(1e-9))
			{
				gm.Rotate(inclination, gm.AxisX);
			}
		}

		/// <summary>
		/// Moves gm onto a source outline edge and turns it so its X axis follows that edge within
		/// the source plane. The chosen edge is returned through support.
		/// </summary>
		private static void PositionOnSegment(IGeneralPlateParam genPlateParam, int positionIndex, ref ISegment3D support, ref Matrix44 gm)
		{
			IPlate srcPlate = genPlateParam.LocPlate as IPlate;
			IPolyLine3D polyLine = srcPlate.Geometry.Outline;
			IConnectedBeam connectedBeam = genPlateParam.LocMember;

			// Only one wrap is applied. Example: -1, as IndexOf returns for a missing edge,
			// becomes the last edge.
			if (positionIndex < 0)
			{
				positionIndex += polyLine.Segments.Count;
			}
			else if (positionIndex >= polyLine.Segments.Count)
			{
				positionIndex -= polyLine.Segments.Count;
			}

			support = polyLine[positionIndex];
			Plane3D iPlane;
			// For Center, the cutting plane contains the beam axis and the frame normal. Otherwise
			// it passes through the current origin, normal to the beam axis. The intersection with
			// the edge becomes the new origin.
			if (genPlateParam.LocLocation == PositionCode.Center)
			{
				iPlane = new Plane3D(connectedBeam.LCS.Origin.ToMediaPoint(), (connectedBeam.LCS.AxisX * gm.AxisZ).ToMediaVector());
			}
			else
			{
				iPlane = new Plane3D(gm.Origin.ToMediaPoint(), connectedBeam.LCS.AxisX.ToMediaVector());
			}

			WM.Point3D ip = GeomOperation.Intersect(iPlane, polyLine[positionIndex] as ILineSegment3D);

			gm.Origin = ip.ToIPoint3D();

			Vector3D pdir = GeomOperation.Subtract(support.EndPoint, support.StartPoint);
			System.Windows.Vector orientationPlane = default(System.Windows.Vector);

			// When the edge and the frame X axis are not parallel, both are projected into the
			// source plane. AngleBetween gives a signed angle in degrees, which is converted to
			// radians. The frame is turned by the negated angle about its Z axis.
			if (!GeomOperation.IsParallel(pdir, gm.AxisX, 1e-10))
			{
				Vector3D pdir2 = srcPlate.LCS.TransformToLCS(pdir);
				Vector3D pdir3 = srcPlate.LCS.TransformToLCS(gm.AxisX);
				System.Windows.Vector supportPlane = new System.Windows.Vector(pdir2.DirectionX, pdir2.DirectionY);
				orientationPlane = new System.Windows.Vector(pdir3.DirectionX, pdir3.DirectionY);
				double angle = System.Windows.Vector.AngleBetween(supportPlane, orientationPlane) / 180d * Math.PI;
				gm.Rotate(-angle, gm.AxisZ);
			}
		}

		// finishes the plate and welds it to the source plate
		private static void CreateCommonPlatePart(IScriptExecutionContext context, IGeneralPlateParam genPlateParam, IConnectionModel model, ref IPlate plate, ISegment3D support = null)
		{
			// Called first, with the LCS the caller has just set, so the outline read below is the
			// placed one.
			GeomOperation.UpdateRegion(plate.LCS, plate.Geometry);
			PlateRelatedTo genPlateType = genPlateParam.LocRelatedTo;
			// Welds are made only for positive plates that are not joint-placed and whose weld
			// type is not None. Every plate is still updated and gets IsCopy.
			if (genPlateParam.PlateType != PlateType.Negative)
			{
				if (genPlateType != PlateRelatedTo.Joint)
				{
					if (genPlateParam.Weld.WeldType != WeldTypeCode.None)
					{
						IPlate srcPlate = genPlateParam.LocPlate as IPlate;
						if (genPlateParam.LocType == ConnectionPartType.GeneralPlateWithoutWeb)
						{
							// Looks for the plate edge that is parallel to the support edge and
							// whose midpoint lies on it. The edge is reversed if needed so it runs
							// the same way as the support.
							Vector3D symetricAx = GeomOperation.Subtract(support.EndPoint, support.StartPoint);

							ISegment3D symetryAx = null;
							foreach (var item in plate.Geometry.Outline.Segments)
							{
								Vector3D itemAx = GeomOperation.Subtract(item.EndPoint, item.StartPoint);
								if (GeomOperation.IsParallel(symetricAx, itemAx, 1e-6))
								{
									IPoint3D midPoint = GeomOperation.Add(item.StartPoint, 0.5 * itemAx);
									double relPosition = 0d;
									if (GeomOperation.GetRelativePosition(support, midPoint, out relPosition, 0.003, 0.0001, false))
									{
										relPosition = GeomOperation.DotProduct(symetricAx, itemAx);
										symetryAx = relPosition < 0d ? GeomOperation.Reverse(item) : item;
										break;
									}
								}
							}

							if (symetryAx != null)
							{
								// The straight support is cut by two planes through the ends of
								// the matching edge, normal to it. This trims the support to the
								// stretch the plate actually covers; it is kept as is if either
								// intersection is NaN.
								ILineSegment3D straightSupport = support as ILineSegment3D;
								if (straightSupport != null)
								{
									// approximation of the support area
									WM.Vector3D symetryDir = symetryAx.EndPoint.ToMediaPoint() - symetryAx.StartPoint.ToMediaPoint();

									Plane3D plane = new Plane3D();
									plane.PointOnPlane = symetryAx.StartPoint.ToMediaPoint();
									plane.NormalVector = symetryDir;

									Plane3D plane2 = new Plane3D();
									plane2.PointOnPlane = symetryAx.EndPoint.ToMediaPoint();
									plane2.NormalVector = symetryDir;

									WM.Point3D point1 = GeomOperation.Intersect(plane, straightSupport);
									WM.Point3D point2 = GeomOperation.Intersect(plane2, straightSupport);

									if (!GeomOperation.IsNaN(point1) && !GeomOperation.IsNaN(point2))
									{
										LineSegment3D support2 = new LineSegment3D();
										support2.StartPoint = point1.ToIPoint3D();
										support2.EndPoint = point2.ToIPoint3D();

										support = support2;
									}
								}

								// A custom weld joins the trimmed support line with the matching
								// plate edge.
								IWeld weld1 = model.Factory.CreateWeld(context, srcPlate, plate, genPlateParam.Weld);
								weld1.Placement = WeldLinePlacemet.Custom;
								WeldGeometry wg1 = new WeldGeometry();
								PolyLine3D supportLine = new PolyLine3D(new ISegment3D[] { support });
								PolyLine3D edgeLine = new PolyLine3D(new ISegment3D[] { symetryAx });
								wg1.FirstLine = supportLine;
								wg1.SecondLine = edgeLine;
								weld1.Geometry = wg1;
							}
							else
							{
								// With no matching edge, the general weld routine decides the weld
								// lines itself.
								WeldTools.CreateWeld(context, model, plate, srcPlate, genPlateParam.Weld, null, false);
							}
						}
						else if (genPlateParam.LocType == ConnectionPartType.GeneralPlateBesideWeb)
						{
							// Welds are made only if the plates are parallel and the plate sits
							// exactly beside the source plate, at half the sum of the thicknesses
							// within 0.005.
							if (PlateTools.ArePlatesParallel(plate, srcPlate, 1.7453292519057202e-05))
							{
								double distance = GeomOperation.GetDistance(plate.Plane, srcPlate.Plane.PointOnPlane.ToIPoint3D());
								if (Math.Abs(distance).IsEqual(srcPlate.Thickness * 0.5 + plate.Thickness * 0.5, 0.005))
								{
									IPolyLine3D plateOutline = plate.Geometry.Outline;
									IPolyLine3D srcOutline = srcPlate.Geometry.Outline;
									int plateSegmentsCount = plateOutline.Segments.Count;
									int[] plateIndexes = Enumerable.Range(0, plateSegmentsCount).ToArray();
									Vector3D shift = distance * plate.LCS.AxisZ;

									// Each plate edge is welded to its copy moved by the plate
									// distance along the plate normal, which lands on the source
									// plate face.
									foreach (int index in plateIndexes)
									{
										if (index < plateSegmentsCount)
										{
											IPolyLine3D edge = new PolyLine3D(new ISegment3D[] { plateOutline[index] });
											PolyLine3D projectedEdge = new PolyLine3D(edge);
											GeomOperation.Move(projectedEdge, shift);

											IWeld weld = model.Factory.CreateWeld(context, srcPlate, plate, genPlateParam.Weld);
											WeldGeometry weldGeometry = new WeldGeometry();
											weld.Geometry = weldGeometry;
											weldGeometry.FirstLine = projectedEdge;
											weldGeometry.SecondLine = edge;
										}
									}

									IPolyLine2D plateOutline2D = GeomOperation.ConvertTo2D(plateOutline, plate.LCS);
									int srcSegmentsCount = srcOutline.Segments.Count;
									// Each straight source edge is taken into the plate's 2D
									// system and clipped against the plate outline. Only edges
									// that overlap the plate get a weld, paired with a copy moved
									// back onto the plate.
									foreach (int index in Enumerable.Range(0, srcSegmentsCount).ToArray())
									{
										ISegment3D srcSegment = srcOutline[index];
										if (srcSegment is ILineSegment3D)
										{
											IPolyLine3D srcEdge = new PolyLine3D(new ISegment3D[] { srcSegment });
											IPolyLine2D srcEdge2D = GeomOperation.ConvertTo2D(srcEdge, plate.LCS);
											ClipperController clipper = new ClipperController(5d, 1e+08, false);
											clipper.Add(plateOutline2D, PolyType.ptClip);
											clipper.Add(srcEdge2D, PolyType.ptSubject);
											if (clipper.Intersection().ToArray().Length != 0)
											{
												PolyLine3D projectedEdge = new PolyLine3D(srcEdge);
												GeomOperation.Move(projectedEdge, shift * -1d);

												IWeld weld = model.Factory.CreateWeld(context, plate, srcPlate, genPlateParam.Weld);
												WeldGeometry weldGeometry = new WeldGeometry();
												weld.Geometry = weldGeometry;
												weldGeometry.FirstLine = projectedEdge;
												weldGeometry.SecondLine = srcEdge;
											}
										}
									}
								}
							}
						}
						else
						{
							WeldTools.CreateWeld(context, model, plate, srcPlate, genPlateParam.Weld, null, false);
						}
					}
				}
			}

			// Refreshes the plate after its geometry and welds are settled, then carries the copy
			// flag over from the parameters.
			PlateExtensions.Update(plate);
			plate.IsCopy = genPlateParam.IsCopy;
		}

		/// <summary>
		/// Converts a custom polyline to 3D segments at Z 0. It returns null for two items or
		/// fewer. The first item gives only the start point.
		/// </summary>
		private static IPolyLine3D GetPolylineGraphycsFromPolyline(Polyline polyLine)
		{
			IPolyLine3D pl = PolyLineFactory.Create();
			List<Segment> items = polyLine.Items;
			int count = polyLine.Items.Count;

			if (count > 2)
			{
				Point3D lastPoint = new Point3D(items[0].Coordinates[0], items[0].Coordinates[1], 0);
				Point3D prevPoint = lastPoint;
				Segment3D lastLine = null;

				for (int i = 1; i < count; i++)
				{
					// A line item stores its end point in Coordinates 0 and 1. An arc item stores
					// it in Coordinates 3 and 4, and its first three values feed GetArcMidPoint,
					// which supplies the arc's middle point.
					Point3D currentPoint = new Point3D(items[i].Coordinates[0], items[i].Coordinates[1], 0);

					if (items[i].Type == SegmentType.Arc)
					{
						currentPoint = new Point3D(items[i].Coordinates[3], items[i].Coordinates[4], 0);
					}

					Vector3D diff = new Vector3D(prevPoint.X - currentPoint.X,
													prevPoint.Y - currentPoint.Y,
													prevPoint.Z - currentPoint.Z);

					// Steps shorter than 1e-9 add no segment, but prevPoint still moves on, so the
					// next segment starts from this point.
					if (diff.Magnitude > 1e-9)
					{
						if (items[i].Type == SegmentType.Arc)
						{
							currentPoint = new Point3D(items[i].Coordinates[3], items[i].Coordinates[4], 0);

							System.Windows.Point p = GeomOperation.GetArcMidPoint(new System.Windows.Point(prevPoint.X, prevPoint.Y),
																				 new System.Windows.Point(currentPoint.X, currentPoint.Y),
																				 items[i].Coordinates[0],
																				 items[i].Coordinates[1],
																				 items[i].Coordinates[2]);

							Point3D midPoint = new Point3D(p.X, p.Y, 0);

							lastLine = new ArcSegment3D(prevPoint, midPoint, currentPoint);
							pl.Add(lastLine);
						}
						else
						{
							lastLine = new LineSegment3D(prevPoint, currentPoint);
							pl.Add(lastLine);
						}
					}
					prevPoint = currentPoint;
				}

				Vector3D diff2 = new Vector3D(prevPoint.X - lastPoint.X,
											  prevPoint.Y - lastPoint.Y,
											  prevPoint.Z - lastPoint.Z);

				// When the path returns to its start within 1e-9, the last segment end is set to
				// the exact start point, so the contour closes without a gap.
				if (diff2.Magnitude < 1e-9 && lastLine != null)
				{
					lastLine.EndPoint = lastPoint;
				}
			}
			else
			{
				return null;
			}
			return pl;
		}
	}
}
