/*
 * Converts open-model line objects into structural-model ones. A member's polyline is looked up or
 * created, then extended with the auxiliary lines of its overlapping elements. Points, point loads
 * and strain loads on lines get their curve and position. Each converter checks both objects by
 * type, registers the pair with the creator, then asks Create for the referenced line by property
 * name. When that yields one segment, the first stored polyline containing it is found, and the
 * position along the segment is rescaled to the whole polyline. Every converter returns true.
 */
using CI.BasicTypes;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Loading;
using CI.Material;
using CI.ReinforcedSection;
using GALVENO.StructModel.Loading;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Model;
using PrideZa.Diagnostics;
using LanguageExt;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using StructuralModelTools.Creator.Connections;
using StructuralModelTools.Creator.StructuralMembers.Load;
using StructuralModelTools.Creator.StructuralMembers.ReinforcementGroup;
using StructuralModelTools.Services;
using System;
using System.Linq;

namespace StructuralModelTools.Creator
{
	public partial class ObjectsFactory
	{
		private static IPolyLine3D CreatePolyline(StructuralModelCreator creator, OpenMessages messages, GALVENO.StructModel.Structure.Member1D smObj1, Member1D openObj1)
		{
			IPolyLine3D result;

			// Stored polylines are keyed by integer id; the member's IdPline selects one,
			// otherwise an empty polyline is created from that id.
			var intIdPlineDict = creator.Reference.Containers.GetContainer<IPolyLine3D>().Items;

			if (intIdPlineDict.ContainsKey(smObj1.IdPline))
			{
				bool converted = intIdPlineDict.TryGetValue(smObj1.IdPline, out result);
				AssertFound(result);
			}
			else
			{
				result = creator.Reference.Polylines.CreateEmpty(smObj1.IdPline);
			}
			AssertNotEmpty(result);

			// Each overlapping element's auxiliary line is passed to Concat on the same polyline,
			// in the order the member lists them.
			foreach (GALVENO.StructModel.Structure.IElement1D el in smObj1.OverlappingElements1D)
			{
				result.Concat(el.AuxLine);
			}

			// Adjacent segments must share one material object, compared by reference and not by
			// value. The loop stops at the first differing pair, so each call adds at most one
			// message, and the polyline is still returned.
			if (result.Number > 1)
			{
				int i = 1;
				while (i < result.Number)
				{
					ISegment3D seg1 = result[i - 1];
					ISegment3D seg2 = result[i];
					if (!ReferenceEquals( seg1.Material, seg2.Material))
					{
						ideaLogger.Error("ObjectsFactory: Cannot get merged auxiliary line belonging to different materials.", null);
						messages.Add(OpenMessage.CreateChildElementMessage(MessageNumber.DifferentMaterialsInAuxLine, openObj1, "cannot get merged auxiliary line belonging to different materials", string.Empty));
						break;
					}
					i++;
				}
			}
			return result;
		}

		private bool ConvertPointOnLine3D(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
		{
			// When smObj is not a PointOnLine or openObj is not a PointOnLine3D, nothing is
			// converted and the method still returns true.
			PointOnLine pointOnLine = smObj as PointOnLine;
			if (pointOnLine != null)
			{
				PointOnLine3D pointOnLine3D = openObj as PointOnLine3D;
				if (pointOnLine3D != null)
				{
					// The pair is registered before the auxiliary line is resolved through Create.
					creator.AddConvertedObject(pointOnLine, pointOnLine3D.ToInt());

					object possibleAuxiLine = Create(creator, pointOnLine3D, "AuxiliaryLine", pointOnLine3D.AnalyticalModelId, openModel, refMap, messages);
					if (possibleAuxiLine == null)
					{
						ideaLogger.Error($"ConvertPointOnLine3D | Null possibleAuxiLine! {pointOnLine3D.AnalyticalModelId.TypeName}|{pointOnLine3D.AnalyticalModelId.Id}", null);
						// Without an auxiliary line, the position fields of pointOnLine keep their
						// earlier values.
						return true;
					}

					IPolyLine3D auxiLine = null;

					// These defaults (normalized, local, parameter 0) are written when the line is
					// a segment that no stored polyline contains, or is neither a segment nor a
					// polyline.
					bool isNormalized = true;
					bool isLocal = true;
					double param = 0.0;
					if (possibleAuxiLine is ISegment3D)
					{
						var wrap = new { seg = possibleAuxiLine as ISegment3D };
						// The first stored polyline holding this segment becomes the curve that
						// the position is re-expressed on.
						auxiLine = creator.Reference.Containers.GetContainer<IPolyLine3D>().Items.Values.FirstOrDefault(x => x.Contains(wrap.seg));
						if (auxiLine != null)
						{
							double lengthInCurve = 0.0;
							double lengthOfSeg = 0.0;
							double fullLength = 0.0;
							bool segFound = false;
							// lengthInCurve sums the segments before the matched one; segFound is
							// set first, so the match itself is excluded. lengthOfSeg is the
							// match's length and fullLength the total. With lengths 2, 3, 5 and
							// the middle one matched, these are 2, 3 and 10.
							for (int i = 0; i < auxiLine.Number; i++)
							{
								var seg = auxiLine[i];
								double length = seg.Length;
								if (seg == wrap.seg)
								{
									lengthOfSeg = length;
									segFound = true;
								}
								if (!segFound)
								{
									lengthInCurve += length;
								}

								fullLength += length;
							}

							isNormalized = pointOnLine3D.PositionIsNormalized;
							isLocal = pointOnLine3D.PositionIsLocal;
							param = pointOnLine3D.PositionParameter;

							// Maps the segment parameter onto the whole polyline. With 2, 3 and 10
							// from above: normalized local 0.5 gives (2 + 1.5) / 10 = 0.35;
							// normalized non-local 0.5 gives (10 - 2 - 1.5) / 10 = 0.65; absolute
							// local 1 gives 3; absolute non-local 1 gives 7.
							if (isNormalized)
							{
								if (isLocal)
								{
									param = (lengthInCurve + (param * lengthOfSeg)) / fullLength;
								}
								else
								{
									param = (fullLength - lengthInCurve - param * lengthOfSeg) / fullLength;
								}
							}
							else
							{
								if (isLocal)
								{
									param = lengthInCurve + param;
								}
								else
								{
									// Measured from the far end of the polyline. Like the local
									// branch above, the absolute distance is not scaled.
									param = fullLength - lengthInCurve - param;
								}
							}
						}
					}
					else if (possibleAuxiLine is IPolyLine3D)
					{
						// A whole polyline needs no rescaling, so the open object's flags and
						// parameter are copied unchanged.
						auxiLine = possibleAuxiLine as IPolyLine3D;
						isNormalized = pointOnLine3D.PositionIsNormalized;
						isLocal = pointOnLine3D.PositionIsLocal;
						param = pointOnLine3D.PositionParameter;
					}

					pointOnLine.PositionIsNormalized = isNormalized;
					pointOnLine.PositionIsLocal = isLocal;
					pointOnLine.PositionParameter = param;
				}
			}
			return true;
		}

		private bool ConvertPointLoadOnLine(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
		{
			GALVENO.StructModel.Loading.PointLoadOnLine pointOnLine = smObj as GALVENO.StructModel.Loading.PointLoadOnLine;
			if (pointOnLine != null)
			{
				SyneLin.OpenModel.Loading.PointLoadOnLine pointOnLine3D = openObj as SyneLin.OpenModel.Loading.PointLoadOnLine;
				if (pointOnLine3D != null)
				{
					// Unlike ConvertPointOnLine3D, a null curve does not end the method;
					// direction, forces and eccentricities are still copied.
					creator.AddConvertedObject(pointOnLine, pointOnLine3D.ToInt());
					object possibleCurve = Create(creator, pointOnLine3D, "Curve", pointOnLine3D.AnalyticalModelId, openModel, refMap, messages);
					IPolyLine3D curve = null;
					double param = 0.0;
					// On a missing curve, the load's Curve and PositionParameter keep their
					// earlier values.
					if (possibleCurve == null)
					{
						ideaLogger.Error(string.Format("MemberPointLoadConverter: cannot create curve, probably it does not exist.", pointOnLine3D.AnalyticalModelId.TypeName, pointOnLine3D.AnalyticalModelId.Id), null);
					}
					else
					{
						// If the segment lies in no stored polyline, Curve is set to null and the
						// parameter to 0.
						curve = null;
						param = 0.0;
						if (possibleCurve is ISegment3D)
						{
							var wrap = new
							{
								seg = possibleCurve as ISegment3D
							};
							curve = (creator.Reference.Containers.GetContainer<IPolyLine3D>().Items.Values.FirstOrDefault((IPolyLine3D x) => x.Contains(wrap.seg)));
							if (curve != null)
							{
								double lengthInCurve = 0.0;
								double lengthOfSeg = 0.0;
								double fullLength = 0.0;
								bool segFound = false;
								for (int i = 0; i < curve.Number; i++)
								{
									ISegment3D seg = curve[i];
									double length = seg.Length;
									if (seg == wrap.seg)
									{
										lengthOfSeg = length;
										segFound = true;
									}
									if (!segFound)
									{
										lengthInCurve += length;
									}
									fullLength += length;
								}
								// The parameter is always treated as normalized and local to the
								// segment. For segments 2, 3, 5 with the middle one matched, 0.5
								// gives (2 + 1.5) / 10 = 0.35.
								param = (lengthInCurve + pointOnLine3D.PositionParameter * lengthOfSeg) / fullLength;
							}
						}
						else if (possibleCurve is IPolyLine3D)
						{
							curve = (possibleCurve as IPolyLine3D);
							param = pointOnLine3D.PositionParameter;
						}
						pointOnLine.PositionParameter = param;
						pointOnLine.Curve = curve;
					}
					// Only Global and Local are mapped; any other open direction leaves the load's
					// existing Direction untouched.
					SyneLin.OpenModel.Loading.LoadDirection direction = pointOnLine3D.Direction;
					if (direction != SyneLin.OpenModel.Loading.LoadDirection.Global)
					{
						if (direction == SyneLin.OpenModel.Loading.LoadDirection.Local)
						{
							pointOnLine.Direction = GALVENO.StructModel.Loading.LoadDirection.Local;
						}
					}
					else
					{
						pointOnLine.Direction = GALVENO.StructModel.Loading.LoadDirection.Global;
					}
					// Force, moment and eccentricity components are copied one for one, without
					// conversion.
					pointOnLine.Fx = pointOnLine3D.Fx;
					pointOnLine.Fy = pointOnLine3D.Fy;
					pointOnLine.Fz = pointOnLine3D.Fz;
					pointOnLine.Mx = pointOnLine3D.Mx;
					pointOnLine.My = pointOnLine3D.My;
					pointOnLine.Mz = pointOnLine3D.Mz;
					pointOnLine.EccentricityY = pointOnLine3D.EccentricityY;
					pointOnLine.EccentricityZ = pointOnLine3D.EccentricityZ;
				}
			}
			return true;
		}

		private bool ConvertStrainLoadOnLine(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
		{
			GALVENO.StructModel.Loading.StrainLoadOnLine strainLoadOnLine = smObj as GALVENO.StructModel.Loading.StrainLoadOnLine;
			if (strainLoadOnLine != null)
			{
				SyneLin.OpenModel.Loading.StrainLoadOnLine strainLoadOnLine3D = openObj as SyneLin.OpenModel.Loading.StrainLoadOnLine;
				if (strainLoadOnLine3D != null)
				{
					// Follows the same flow as ConvertPointLoadOnLine, but with a start and an end
					// position along the line.
					creator.AddConvertedObject(strainLoadOnLine, strainLoadOnLine3D.ToInt());
					object possibleCurve = Create(creator, strainLoadOnLine3D, "Curve", strainLoadOnLine3D.AnalyticalModelId, openModel, refMap, messages);
					IPolyLine3D curve = null;
					double position = 0.0;
					double position2 = 0.0;
					if (possibleCurve == null)
					{
						ideaLogger.Error(string.Format("MemberStrainLoadConverter: cannot create curve, probably it does not exist.", strainLoadOnLine3D.AnalyticalModelId.TypeName, strainLoadOnLine3D.AnalyticalModelId.Id), null);
					}
					else
					{
						curve = null;
						position = 0.0;
						position2 = 0.0;
						if (possibleCurve is ISegment3D)
						{
							var wrap = new
							{
								seg = possibleCurve as ISegment3D
							};
							curve = (creator.Reference.Containers.GetContainer<IPolyLine3D>().Items.Values.FirstOrDefault((IPolyLine3D x) => x.Contains(wrap.seg)));
							if (curve != null)
							{
								double lengthInCurve = 0.0;
								double lengthOfSeg = 0.0;
								double fullLength = 0.0;
								bool segFound = false;
								for (int i = 0; i < curve.Number; i++)
								{
									ISegment3D seg = curve[i];
									double length = seg.Length;
									if (seg == wrap.seg)
									{
										lengthOfSeg = length;
										segFound = true;
									}
									if (!segFound)
									{
										lengthInCurve += length;
									}
									fullLength += length;
								}
								// Both ends are mapped through the same segment. With lengths 2,
								// 3, 5, the middle one matched, Position 0 and Position2 1 give
								// 0.2 and 0.5.
								position = (lengthInCurve + strainLoadOnLine3D.Position * lengthOfSeg) / fullLength;
								position2 = (lengthInCurve + strainLoadOnLine3D.Position2 * lengthOfSeg) / fullLength;
							}
						}
						else if (possibleCurve is IPolyLine3D)
						{
							curve = (possibleCurve as IPolyLine3D);
							position = strainLoadOnLine3D.Position;
							position2 = strainLoadOnLine3D.Position2;
						}
						strainLoadOnLine.Position = position;
						strainLoadOnLine.Position2 = position2;
						strainLoadOnLine.Curve = curve;
					}
					// New impulses are built from the six open-model components at each end, and
					// they are set even when the curve could not be created.
					strainLoadOnLine.StrainImpulseStart = new GALVENO.StructModel.Loading.StrainImpulse(strainLoadOnLine3D.StrainImpulseStart.Exx, strainLoadOnLine3D.StrainImpulseStart.Kyy, strainLoadOnLine3D.StrainImpulseStart.Kzz, strainLoadOnLine3D.StrainImpulseStart.Gxy, strainLoadOnLine3D.StrainImpulseStart.Gxz, strainLoadOnLine3D.StrainImpulseStart.KTW);
					strainLoadOnLine.StrainImpulseEnd = new GALVENO.StructModel.Loading.StrainImpulse(strainLoadOnLine3D.StrainImpulseEnd.Exx, strainLoadOnLine3D.StrainImpulseEnd.Kyy, strainLoadOnLine3D.StrainImpulseEnd.Kzz, strainLoadOnLine3D.StrainImpulseEnd.Gxy, strainLoadOnLine3D.StrainImpulseEnd.Gxz, strainLoadOnLine3D.StrainImpulseEnd.KTW);
				}
			}
			return true;
		}
	}
}
