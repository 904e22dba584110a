/*
 * Computes the eccentricity offset of a connected beam from its segment parameters. The result can
 * align one of its plates with a plate on another beam in allBeams, then adds a local offset and,
 * for rotate-then-translate alignment, stores rotations derived from the result. SetEccentricity
 * reads the parameters from MathMember and looks up the partner beam by id. It calls
 * IsNegativeSidePlate to decide whether each plate's normal must be flipped before distances are
 * measured.
 */
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;

namespace SyneLin.Connections.Commands
{
	public static partial class ConnectedBeamTools
	{
		public static void SetEccentricity(IConnectedBeam member, IDictionary<int, IConnectedBeam> allBeams)
		{
			ICreateSegmentParam createSegmentParam = member.MathMember as ICreateSegmentParam;
			// Starts from the stored global eccentricity; a successful plate alignment below
			// replaces it entirely.
			Vector3D eccentricity = new Vector3D(createSegmentParam.EccentricityX, createSegmentParam.EccentricityY, createSegmentParam.EccentricityZ);

			// Alignment needs an alignment type and an in-range plate index on this member;
			// otherwise only the stored and local offsets are used.
			if (createSegmentParam.AlignmentType != AlignmentType.None && createSegmentParam.PlateIndex >= 0 && createSegmentParam.PlateIndex < member.Plates.Count)
			{
				// The first beam with a matching Id is the partner; if none matches, no alignment
				// is done.
				IConnectedBeam value = allBeams.Values.FirstOrDefault((IConnectedBeam x) => x.Id == createSegmentParam.ConnectedMemberId);
				if (value != null)
				{
					PlateIndexOfMember memberPlateIndex = createSegmentParam.PlateIndexOfMember;
					if (memberPlateIndex.Index >= 0)
					{
						memberPlateIndex = createSegmentParam.PlateIndexOfMember;
						if (memberPlateIndex.Index < value.Plates.Count)
						{
							IPlate plate = member.GetPlate(createSegmentParam.PlateIndex);
							IConnectedBeam conectedBeam = value;
							memberPlateIndex = createSegmentParam.PlateIndexOfMember;
							IPlate plate2 = conectedBeam.GetPlate(memberPlateIndex.Index);
							// A missing plate on either beam ends the method without setting any
							// eccentricity, local offset or rotation.
							if (plate == null || plate2 == null)
							{
								return;
							}

							// Each sign is -1 or +1 and orients its plate's normal so both normals
							// point to the plate's outer face before they are compared.
							int num2 = IsNegativeSidePlate(member, plate) ? -1 : 1;
							int num3 = IsNegativeSidePlate(value, plate2) ? -1 : 1;
							if (createSegmentParam.AlignmentType == AlignmentType.ToMemberPlateRotateThenTranslate)
							{
								// For plates that are not parallel, an angle between the oriented
								// normals about the member's X axis is applied as an eccentricity
								// first.
								if (!Vector3DExtensions.AreParallel(plate, plate2, 1.7453292519057202E-05))
								{
									double modelEccentricity = GeometryTools.GetModelEccentricity(Vector3D.Multiply(plate.Plane.Normal, num2), Vector3D.Multiply(plate2.Plane.Normal, num3), member.CoordinateSystem.AxisX.ToVector3D(), false);
									if (!NumericTools.IsNearlyZero(modelEccentricity, 1E-09))
									{
										member.SetEccentricity(modelEccentricity);
									}
								}

								Point3D pointOnPlane = plate2.Plane.Origin;
								// Gap along the oriented normal, for example distance 20, sign +1,
								// factors 1, thicknesses 10 and 8: 20 - 5 + 4 = 19.
								double num4 = plate.Plane.GetDistance(ref pointOnPlane) * num2 - GetRealMaterialThickness(createSegmentParam.MemberPlateConnection) * plate.Thickness / 2.0 + GetRealMaterialThickness(createSegmentParam.ConnectedMemberToPlates) * plate2.Thickness / 2.0;
								eccentricity = Vector3D.Multiply(Vector3D.Multiply(plate.Plane.Normal, num2), num4);
							}
							else if (createSegmentParam.AlignmentType == AlignmentType.ToMemberPlate && Vector3DExtensions.AreParallel(plate, plate2, 1.7453292519057202E-05))
							{
								Point3D pointOnPlane2 = plate2.Plane.Origin;
								double num5 = plate.Plane.GetDistance(ref pointOnPlane2) - GetRealMaterialThickness(createSegmentParam.MemberPlateConnection) * plate.Thickness / 2.0 + GetRealMaterialThickness(createSegmentParam.ConnectedMemberToPlates) * plate2.Thickness / 2.0;
								eccentricity = Vector3D.Multiply(plate.Plane.Normal, num5);
							}
						}
					}
				}
			}

			Vector3D localEccentricity = new Vector3D(createSegmentParam.LocalEccentricityX, createSegmentParam.LocalEccentricityY, createSegmentParam.LocalEccentricityZ);
			// The local offset is converted to global axes and always added, whether or not
			// alignment happened.
			eccentricity = Vector3D.Add(eccentricity, member.CoordinateSystem.LocalToGlobal(localEccentricity));
			if (createSegmentParam.AlignmentType == AlignmentType.ToMemberPlateRotateThenTranslate)
			{
				IBeamProperties beamProperties = member.MathMember as IBeamProperties;
				double num6;
				// The vector is recomputed before each call because it is passed by ref; each
				// rotation is copied into two properties.
				Vector3D vector3D3 = member.CoordinateSystem.GlobalToLocal(eccentricity);
				beamProperties.Rotation = num6 = GeometryTools.GetRotationX(ref vector3D3);
				beamProperties.RotationRHR = num6;
				vector3D3 = member.CoordinateSystem.GlobalToLocal(eccentricity);
				beamProperties.RotationB = num6 = GeometryTools.GetRotationY(ref vector3D3);
				beamProperties.Rotation2 = num6;
				vector3D3 = member.CoordinateSystem.GlobalToLocal(eccentricity);
				beamProperties.RotationC = num6 = GeometryTools.GetRotationZ(ref vector3D3);
				beamProperties.RotationSB = num6;
			}

			// Near-zero totals (length within 1e-9) are skipped so a zero eccentricity is not
			// written.
			if (!NumericTools.IsNearlyZero(eccentricity.Length, 1E-09))
			{
				member.SetEccentricity(eccentricity);
			}
		}

		private static bool IsNegativeSidePlate(IConnectedBeam member, IPlate plate)
		{
			// Without a model the plate is treated as being on the positive side.
			if (member.Model == null)
			{
				return false;
			}

			GALVENO.StructModel.Libraries.CrossSection.CrossSectionType crossSectionType = member.Model.CrossSectionType;
			// For these channel-like sections, every plate except a tack point counts as
			// negative-side.
			if (crossSectionType == GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.CanalU || crossSectionType == GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.MomentAnchorT || crossSectionType == GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.ColdFormedChannel || crossSectionType == GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.ColdFormedSigma)
			{
				return plate.PartType != ConnectionPartType.TackPoint;
			}
			if (crossSectionType == GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.Rod)
			{
				if (plate.PartType == ConnectionPartType.Stiffener)
				{
					// For rod stiffeners, only the first two stiffeners in plate order are
					// negative-side.
					return member.Plates.Where((IPlate x) => x.PartType == plate.PartType).ToList().IndexOf(plate) < 2;
				}
			}

			switch (crossSectionType)
			{
				case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.Ang:
				case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.LP:
				case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.LPG:
					{
						List<IPlate> list = member.Plates.Where((IPlate x) => x.PartType == plate.PartType).ToList();
						// For angle sections, plates past the middle count: with 4 plates, 4/2 =
						// 2, so only the plate at index 3 is negative.
						return list.IndexOf(plate) > list.Count / 2;
					}
				default:
					return false;
			}
		}
	}
}
