/*
 * Turns the centre line of a beam cross-section into plate pieces or area pieces, and sets how
 * finely circular sections are divided. Each centre-line sub-segment is read as one straight line
 * or one circular arc. Its points are scaled by dtype on x and lcsAngle on y, then each piece goes
 * to CreatePlate or CreateArea with the shared transform M1 and position flags. Arcs are cut into
 * chords whose length is capped by the context. Other helpers pick a plate by relative position
 * along a segment and number plates within each part type.
 */
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Geometry2D.Shapes.Steel;
using CI.Material;
using CI.Shared.Geometry;
using GALVENO.StructModel.Libraries.Communicator;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections.Commands.Settings;
using SyneLin.Connections.Model;
using SyneLin.FEModel1D;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using CrossSectionType = GALVENO.StructModel.Libraries.CrossSection.CrossSectionType;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Geometry2D;
using Polygon2D = CI.Geometry2D.Polygon2D;
using LineSegment2D = CI.Geometry2D.LineSegment2D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;
using PrideZa.ConDesignProposer.Common;
using PrideZa.ConDesignProposer.Settings;
using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using CI.Common;
using SA = GALVENO.StructModel.Libraries.CrossSection.SurfaceAttachment;
using GALVENO.StructModel.Libraries.Geometry;

namespace SyneLin.Connections.Commands
{
	public static partial class ConnectedBeamTools
	{
		/// <summary>
		/// Gets Plate on the specific position.
		/// </summary>
		/// <param name="position">Ralative position</param>
		private static IPlate GetPlateByDivision(GALVENO.StructModel.Libraries.CrossSection.ICssCenterLineSegment seg, Plates plates, double position)
		{
			// A single plate, or position zero, always maps to the first plate.
			if(plates.Count == 1 || position.IsZero())
				return plates[0];
			// Position exactly 1 is handled here because the formula below would give index Count,
			// one past the end.
			if(position.IsEqual(1))
				return plates.Last();
			var div = 1d / plates.Count;
			// The index is the equal-width slot the position falls in, for example 4 plates and
			// position 0.6 give div 0.25 and floor(2.4) = 2.
			var index = (int)Math.Floor(position / div);
			return plates[index];
		}

		/// <summary>
		/// Numbers plates from 1 within each part type, in the order they appear in
		/// conn.Plates.Plates, so plates of different types keep separate counters; a null part is
		/// ignored.
		/// </summary>
		internal static void NumberPlatesByType(ICompoundConnectionPart conn)
		{
			if(conn == null) return;
			Dictionary<ConnectionPartType, int> index = new Dictionary<ConnectionPartType, int>();

			foreach(IPlate plate in conn.Plates.Plates)
			{
				// The type key is recomputed on each use, so the counter for a type goes 1, 2, 3
				// as further plates of that type are met.
				if(index.TryGetValue(EnumConverters.ConvertTypToDif(plate), out int found))
				{
					found++;
					index[EnumConverters.ConvertTypToDif(plate)] = found;
				}
				else
				{
					found = 1;
					index.Add(EnumConverters.ConvertTypToDif(plate), found);
				}
				// The number is written only after the counter has been updated, so the first
				// plate of a type gets 1.
				plate.PartTypeSequenceNum = found;
			}
		}

		/// <summary>
		/// Adds one plate for each straight sub-segment and one plate per chord for each arc, in
		/// the order of geomSeg.Segments.
		/// </summary>
		private static void AddCenterLinePlates(IScriptExecutionContext context, GALVENO.StructModel.Libraries.CrossSection.ICssCenterLine geomSeg, IBeamProperties beam, GALVENO.StructModel.Libraries.CrossSection.ICrossSection crossSections, SyneLin.Connections.Model.IConnectedBeam connBeam, GALVENO.StructModel.Libraries.Material.IMaterial material, Matrix44 M1, double absPosition, bool fromBeamStart,
			bool fromBeamEnd, Dictionary<GALVENO.StructModel.Libraries.CrossSection.ICssCenterLineSegment, Plates> plateDictionary, double lcsAngle, double dtype)
		{
			foreach(var subSeg in geomSeg.Segments)
			{
				// Each sub-segment must hold exactly one line or arc, because only Segments[0] is
				// read below.
				if(subSeg.Geometry.Segments.Count != 1)
				{
					throw new System.Exception();
				}
				if((subSeg.Geometry.Segments[0] is LineSegment2D l))
				{
					// The start comes from the sub-segment geometry and the end from the line
					// itself, and both are scaled the same way so the plate keeps its direction.
					double dx = dtype * subSeg.Geometry.StartPoint.X; //global local x start
					double dy = lcsAngle * subSeg.Geometry.StartPoint.Y; // global local y start
					double ex = dtype * l.EndPoint.X; // local x end
					double ey = lcsAngle * l.EndPoint.Y; // global/ local y end
					CreatePlate(beam, connBeam, subSeg.Material ?? material, M1, absPosition, fromBeamStart, fromBeamEnd, plateDictionary, subSeg, dx, dy, ex, ey);
				}
				else
				{
					// Any geometry that is not a line is taken to be a circular arc and is
					// approximated by chords.
					CircularArcSegment2D arc = subSeg.Geometry.Segments[0] as CircularArcSegment2D;
					Point startOfArc = (Point)subSeg.Geometry.StartPoint;
					arc.ParamAtPoint(ref startOfArc);

					Polygon2D arcPoints = new Polygon2D();
					CircArc2DDiscretizator circArc2DDiscretizator = new CircArc2DDiscretizator();
					// Chords turn through at most 91 degrees, and their length is capped by the
					// context value for this cross-section side.
					circArc2DDiscretizator.MaxAngle = 91;
					circArc2DDiscretizator.MaxLength = context.ConfigCssSide(crossSections, subSeg);
					circArc2DDiscretizator.Discretize(startOfArc, arc, arcPoints);

					// Each discretized point closes one chord that starts at the previous point,
					// so n points give n plates.
					for(int i = 0; i < arcPoints.Count; i++)
					{
						var endPoint = arcPoints[i];

						CreatePlate(beam, connBeam, subSeg.Material ?? material, M1, absPosition, fromBeamStart, fromBeamEnd, plateDictionary, subSeg, dtype * startOfArc.X, lcsAngle * startOfArc.Y, dtype * endPoint.X, lcsAngle * endPoint.Y);
						// The end of this chord becomes the start of the next one, which keeps the
						// chain of plates continuous.
						startOfArc = endPoint;
					}
				}
			}
		}

		/// <summary>
		/// Works like AddCenterLinePlates but calls CreateArea with no plate dictionary, the
		/// uncoiled segment list and a running piece index.
		/// </summary>
		private static void AddUncoiledSegmentPlates(IScriptExecutionContext context, GALVENO.StructModel.Libraries.CrossSection.ICssCenterLine geomSeg, IBeamProperties beam, GALVENO.StructModel.Libraries.CrossSection.ICrossSection crossSections, SyneLin.Connections.Model.IConnectedBeam connBeam, GALVENO.StructModel.Libraries.Material.IMaterial material, Matrix44 M1, double absPosition, bool fromBeamStart,
			bool fromBeamEnd, Dictionary<GALVENO.StructModel.Libraries.CrossSection.ICssCenterLineSegment, Plates> plateDictionary, IList<IUncoiledSegment> uncoiledSegments, double lcsAngle, double dtype)
		{
			// i counts pieces across all sub-segments, so each area gets a distinct sequence
			// number.
			int i = 0;
			for (int j = 0; j < geomSeg.Segments.Count; j++)
			{
				var subSeg = geomSeg.Segments[j];

				if (subSeg.Geometry.Segments.Count != 1)
				{
					throw new System.Exception();
				}
				if ((subSeg.Geometry.Segments[0] is LineSegment2D l))
				{
					double dx = dtype * subSeg.Geometry.StartPoint.X; //global local x start
					double dy = lcsAngle * subSeg.Geometry.StartPoint.Y; // global local y start
					double ex = dtype * l.EndPoint.X; // local x end
					double ey = lcsAngle * l.EndPoint.Y; // global/ local y end

					// A straight sub-segment is split into five equal pieces, for example (0,0) to
					// (10,5) gives steps of (2,1).
					double sx = (ex - dx) / 5;
					double sy = (ey - dy) / 5;

					for (int l1 = 0; l1 < 5; l1++)
					{
						double sx1 = l1 * sx + dx;
						double sx2 = (l1 + 1) * sx + dx;
						double sy1 = l1 * sy + dy;
						double sy2 = (l1 + 1) * sy + dy;
						// The last flag is true only for the fifth piece of the final sub-segment.
						CreateArea(beam, connBeam, subSeg.Material ?? material, M1, absPosition, fromBeamStart, fromBeamEnd, null, uncoiledSegments, subSeg,
							sx1, sy1, sx2, sy2, i, j == geomSeg.Segments.Count - 1 && l1 == 4);
						i++;
					}
				}
				else
				{
					CircularArcSegment2D arc = subSeg.Geometry.Segments[0] as CircularArcSegment2D;
					Point startOfArc = (Point)subSeg.Geometry.StartPoint;
					arc.ParamAtPoint(ref startOfArc);

					Polygon2D arcPoints = new Polygon2D();
					CircArc2DDiscretizator circArc2DDiscretizator = new CircArc2DDiscretizator();
					circArc2DDiscretizator.MaxAngle = 91;
					circArc2DDiscretizator.MaxLength = context.ConfigCssSide(crossSections, subSeg);
					circArc2DDiscretizator.Discretize(startOfArc, arc, arcPoints);

					for (int i1 = 0; i1 < arcPoints.Count; i1++)
					{
						var endPoint = arcPoints[i1];

						// For arcs, the last flag is true only for the final chord of the final
						// sub-segment.
						CreateArea(beam, connBeam, subSeg.Material ?? material, M1, absPosition, fromBeamStart, fromBeamEnd, null, uncoiledSegments, subSeg,
							dtype * startOfArc.X, lcsAngle * startOfArc.Y, dtype * endPoint.X, lcsAngle * endPoint.Y, i, j == geomSeg.Segments.Count - 1 && (i1 == arcPoints.Count - 1));
						startOfArc = endPoint;
						i++;
					}
				}
			}
		}

		/// <summary>
		/// Returns the division count for circular hollow sections and sets, the context CssAngle
		/// for other sections, and 12 when the context or section is null.
		/// </summary>
		public static int GetAngleOfDivision(IScriptExecutionContext context, GALVENO.StructModel.Libraries.CrossSection.ICrossSection crossSection, GALVENO.StructModel.Libraries.CrossSection.ICssCenterLineSegment cssSeg)
		{
			if(crossSection != null && context != null)
			{
				// The CssSet check is applied to the cross-section itself, while the hollow-circle
				// checks use the segment type.
				if(crossSection is CssSet || cssSeg.CrossSectionType == CrossSectionType.CssSteelCircleHollow || cssSeg.CrossSectionType == CrossSectionType.CssSteelCircularHollowWithLips)
				{
					var minDivision = context.MinDivisionAround;
					if(context.Angle > 0)
					{
						double angle = (crossSection.CssSet.Segments[0].Geometry as CssSteelCircularHollow).Diameter;
						// The local angle holds the diameter, so the result reduces to
						// ceil(diameter × minDivision / (4 × context.Angle)).
						double circleCircuit = 2 * Math.PI * context.Angle / (double)minDivision;

						// For example, diameter 200, Angle 50 and minDivision 16 give ceil(16) =
						// 16; if minDivision is 0 the quotient is 0 and the result falls back to
						// 4.
						int newAngle = (int)Math.Ceiling(2 * Math.PI * angle / circleCircuit / 4);
						int angleOfDivision = Math.Max(4, newAngle);

						// For diameters larger than context.Angle, the quarter of minDivision acts
						// as a lower bound.
						if(minDivision > 0)
						{
							if(angle > context.Angle)
							{
								return Math.Max(angleOfDivision, minDivision / 4);
							}
						}

						return angleOfDivision;
					}

					// Integer division means, for example, a minDivision of 10 gives 2.
					return minDivision / 4;
				}
				// Sections that are not circular use the fixed angle taken from the context.
				return context.CssAngle;
			}
			// When no context or cross-section is given, 12 is used as the default.
			return 12;
		}
	}
}
