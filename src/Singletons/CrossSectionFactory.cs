/*
 * Turns a semicolon-separated id into a cross-section object for the BIM API. Create resolves the
 * profile type through the model client and tries three builders in order: a parametric shape from
 * a one-letter shape code, a polygon section traced from the profile's extrusion outlines, and a
 * bare section model that carries only names and material. Every builder takes the material from
 * the id. Only the polygon path looks up a material object through Get.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using ASAMgd = Autodesk.AdvanceSteel.Arrangement;
using ASDataBaseMgd = Autodesk.AdvanceSteel.DatabaseServices;
using ASGeometryMgd = Autodesk.AdvanceSteel.Geometry;
using ASProfilesMgd = Autodesk.AdvanceSteel.Profiles;
using ise = PrideZa.BimApi;
using osg = SyneLin.OpenModel.Geometry2D;

namespace Singletons
{
	/// <summary>
	/// Builds cross sections on request and keeps no state of its own beyond what the base class
	/// holds for the model client.
	/// </summary>
	internal class CrossSectionFactory : BimObjectProvider<ise.IIdeaCrossSection>
	{
		public CrossSectionFactory(PrideZa.AdvanceSteelBIMApiLinkPlugin.ModelClient modelClient) : base(modelClient)
		{
		}

		public override ise.IIdeaCrossSection Create(string id)
		{
			// The id needs at least one ';'. strs[0] is the profile key and strs[1] the material,
			// so "A;B" gives key "A" and material "B". Without a separator strs[1] throws, and
			// parts after the second are ignored.
			var strs = id.Split(new char[] { ';' });
			ASProfilesMgd.ProfileType profileType = ModelClient.ProfileTypeResolver.Resolve(strs[0]);
			// An unresolved key still yields a section named after the raw key, so callers get a
			// result rather than null.
			if (profileType == null)
			{
				return CreateCrossSectionOutline(strs[0], strs[1]);
			}
			// Order matters: a recognised shape code wins, a tapered outline comes next, and the
			// name-only model is the fallback that never returns null.
			var parametric = CreateFromShapeCode(profileType, strs[1]);
			if (parametric != null)
				return parametric;

			var tapered = TaperedSection(profileType, strs[1]);
			if (tapered != null)
				return tapered;

			var outline = CreateCrossSectionOutline(profileType, strs[1]);
			return outline;
		}

		/// <summary>
		/// Fallback for resolved profiles: no geometry is built, only the profile name, section
		/// name and material.
		/// </summary>
		private static SectionModel CreateCrossSectionOutline(ASProfilesMgd.ProfileType profileType, string material)
		{
			var result = new SectionModel(profileType.ProfileName);

			result.MaterialName = material;
			result.Name = profileType.SectionName;

			return result;
		}

		private static SectionModel CreateCrossSectionOutline(string profileName, string material)
		{
			var result = new SectionModel(profileName);

			result.MaterialName = material;
			result.Name = profileName;
			return result;
		}

		public ShapeSection CreateFromShapeCode(ASProfilesMgd.ProfileType profileType, string materialName)
		{
			var section = new ShapeSection(profileType.ProfileName);
			section.MaterialName = materialName;
			// The displayed name has one resource string replaced by another, while the
			// constructor gets the unchanged profile name.
			section.Name = profileType.SectionName.Replace(StringResources.GetString(516), StringResources.GetString(527));

			string shapeCode = null;
			string shapeName = null;
			profileType.GetShapeInfo(ref shapeCode, ref shapeName);
			// Only one-character codes are dispatched. Null, longer codes, the E/G/V/X/Y group and
			// unlisted letters all reach the null return, so Create tries the tapered path next.
			if (shapeCode != null && shapeCode.Length == 1)
			{
				switch (shapeCode[0])
				{
					case 'E':
					case 'G':
					case 'V':
					case 'X':
					case 'Y':
						break;
					case 'I':
						ProfileFormulas.BuildAngleProfile(profileType, section);
						return section;
					case 'T':
						ProfileFormulas.BuildChannelProfile(profileType, section);
						return section;
					case 'O':
						ProfileFormulas.BuildFlatBarProfile(profileType, section);
						return section;
					case 'U':
						ProfileFormulas.BuildBoxProfile(profileType, section);
						return section;
					case 'W':
						ProfileFormulas.BuildTeeProfile(profileType, section);
						return section;
					case 'H':
						ProfileFormulas.BuildZedProfile(profileType, section);
						return section;
					case 'D':
						ProfileFormulas.BuildRoundBarProfile(profileType, section);
						return section;
					case 'F':
						ProfileFormulas.BuildPlateProfile(profileType, section);
						return section;
					case 'Z':
						ProfileFormulas.BuildTubeProfile(profileType, section);
						return section;
					case 'C':
						ProfileFormulas.BuildHollowProfile(profileType, section);
						return section;
				}
			}
			return null;
		}

		/// <summary>
		/// Converts two extrusion outlines to closed 2D polylines in millimetres, using each
		/// vertex's Y and Z as plane coordinates. The first outline that AreClockwise accepts
		/// becomes a single-component polygon section; if neither passes, null is returned.
		/// </summary>
		private PolygonSection TaperedSection(ASProfilesMgd.ProfileType profileType, string materialName)
		{
			string sectionName = profileType.SectionName;
			double profileData = profileType.ProfileData[(ASProfilesMgd.ProfileType.eCommonData)4].Milimeters();
			// The larger of the two common profile data values, in millimetres, is passed to
			// AreClockwise as the size, with 30 percent of it as the third argument; values 200
			// and 150 give 200 and 60.
			profileData = Math.Max(profileData, profileType.ProfileData[(ASProfilesMgd.ProfileType.eCommonData)3].Milimeters());
			Autodesk.AdvanceSteel.Geometry.Polyline3d polyline3d;
			// Both outlines are taken at position 0.0001 with the boolean flags swapped, giving
			// two candidates; the return values are discarded.
			_ = profileType.GetExtrusionOutlineAtPos(true, 0.0001, false, out polyline3d);
			Autodesk.AdvanceSteel.Geometry.Polyline3d polyline3d1;
			_ = profileType.GetExtrusionOutlineAtPos(false, 0.0001, true, out polyline3d1);
			bool flag = true;
			// Starting values for the three smallest squared edge lengths of the second outline;
			// 9E+99 remains if that outline has fewer than two vertices.
			double num = 9E+99;
			double num1 = 9E+99;
			double num2 = 9E+99;
			var ps = new CI.Geometry2D.PolyLine2D(polyline3d.Vertices.Length);
			System.Windows.Point point = new System.Windows.Point(0, 0);
			foreach (Autodesk.AdvanceSteel.Geometry.Point3d vertex in polyline3d.Vertices)
			{
				// The first vertex becomes the start point and each later vertex ends a straight
				// segment.
				if (flag)
				{
					ps.StartPoint = new CI.Geometry2D.IdaComPoint2D(vertex.Y.Milimeters(), vertex.Z.Milimeters());
                    point = new System.Windows.Point(ps.StartPoint.X, ps.StartPoint.Y);
					flag = false;
					continue;
				}
                var current = new System.Windows.Point(vertex.Y.Milimeters(), vertex.Z.Milimeters());
                ps.Segments.Add(new CI.Geometry2D.LineSegment2D(current));
                point = current;
			}
            // Close joins the last vertex back to the start point.
            ps.Close();


            var ps2 = new CI.Geometry2D.PolyLine2D(polyline3d1.Vertices.Length);
			point = new System.Windows.Point(0, 0);
			flag = true;
            System.Windows.Point point2;
			foreach (Autodesk.AdvanceSteel.Geometry.Point3d vertex in polyline3d1.Vertices)
			{
                
				if (flag)
				{
					ps2.StartPoint = new CI.Geometry2D.IdaComPoint2D(vertex.Y.Milimeters(), vertex.Z.Milimeters());
                    point = new System.Windows.Point(ps2.StartPoint.X, ps2.StartPoint.Y);
					flag = false;
					continue;
				}
                point2 = new System.Windows.Point(vertex.Y.Milimeters(), vertex.Z.Milimeters());
                ps2.Segments.Add(new CI.Geometry2D.LineSegment2D(point2));
                // Squared distance between this vertex and the previous one; for example, (0,0) to
                // (3,4) gives 25.
                double num3 = HalfEdgeMesh.MathX.DistanceSquared(point2, point);
				// Keeps a running list of the three smallest values by shifting the larger ones
				// down; lengths 25, 9, 16 leave num at 9, num1 at 16 and num2 at 25.
				if (num3 < num)
				{
					num2 = num1;
					num1 = num;
					num = num3;
				}
				else if (num3 < num1)
				{
					num2 = num1;
					num1 = num3;
				}
				else if (num3 < num2)
				{
					num2 = num3;
				}
                point = point2;
            }
			ps2.Close();
			// When Eq treats the size as matching 1E-09, the smallest squared edge length of the
			// second outline replaces it.
			if (NumericHelpers.Eq(profileData, 1E-09))
			{
				profileData = num;
			}
            var borderIn = new SectionComponent();
            // Only this path resolves a material object; the other builders store the material
            // name as text.
            borderIn.IdeaMaterial = Get<ise.IIdeaMaterial>(materialName);
            borderIn.MaterialRotation = 0;
            var border = borderIn;
			var polyLineIn = new osg.Region2D();
			var outline = new osg.PolyLine2D();
			polyLineIn.Outline = outline;
			var polyLine = polyLineIn;
			System.Collections.Generic.IList<CI.Geometry2D.IPolyLine2D> pls;
			// The first outline is tried before the second, and only the first polyline returned
			// in pls is copied, point by point, into the output contour.
			if (ps.AreClockwise(profileData, out pls, profileData * 0.3))
			{
				osg.PolyLine2D plO = outline;
				osg.Point2D pt0 = new osg.Point2D();
				pt0.X = pls[0].StartPoint.X;
				pt0.Y = pls[0].StartPoint.Y;
				plO.StartPoint = pt0;
                foreach (var item in pls[0].Segments)
                {
                    List<osg.Segment2D> polyLineOut = outline.Segments;
                    osg.LineSegment2D lineSegment1 = new osg.LineSegment2D();
					osg.Point2D pt2 = new osg.Point2D();
					pt2.X = item.EndPoint.X;
					pt2.Y = item.EndPoint.Y;
                    lineSegment1.EndPoint = pt2;
                    polyLineOut.Add(lineSegment1);
                }
				// Adds a segment back to the start when the last end point does not compare equal
				// to it, so the contour ends where it began.
				if (outline.Segments.Count > 0 && outline.StartPoint != outline.Segments[outline.Segments.Count - 1].EndPoint)
				{
					List<osg.Segment2D> polyLineOut1 = outline.Segments;
					osg.LineSegment2D lineSegment2 = new osg.LineSegment2D();
					lineSegment2.EndPoint = outline.StartPoint;
					polyLineOut1.Add(lineSegment2);
				}
				border.TemplateContour = polyLine;
                var section = new PolygonSection(sectionName);
                section.Components.Add(border);
                return section;
			}
			// Same conversion as above, applied to the second outline when the first is rejected.
			if (ps2.AreClockwise(profileData, out pls, profileData * 0.3))
			{
				osg.PolyLine2D plO = outline;
				osg.Point2D pt0 = new osg.Point2D();
				pt0.X = pls[0].StartPoint.X;
				pt0.Y = pls[0].StartPoint.Y;
				plO.StartPoint = pt0;
                foreach (var item in pls[0].Segments)
                {
                    List<osg.Segment2D> polyLineOut = outline.Segments;
                    osg.LineSegment2D lineSegment1 = new osg.LineSegment2D();
                    osg.Point2D pt2 = new osg.Point2D();
					pt2.X = item.EndPoint.X;
					pt2.Y = item.EndPoint.Y;
                    lineSegment1.EndPoint = pt2;
                    polyLineOut.Add(lineSegment1);
                }
				if (outline.Segments.Count > 0 && outline.StartPoint != outline.Segments[outline.Segments.Count - 1].EndPoint)
				{
					List<osg.Segment2D> polyLineOut1 = outline.Segments;
					osg.LineSegment2D lineSegment2 = new osg.LineSegment2D();
					lineSegment2.EndPoint = outline.StartPoint;
					polyLineOut1.Add(lineSegment2);
				}
				border.TemplateContour = polyLine;
				var section = new PolygonSection(sectionName);
                section.Components.Add(border);
                
				return section;
			}
			// Neither outline was accepted, so Create falls back to the name-only section model.
			return null;
		}
	}
	
	

}
