/*
 * Builds library cross sections for tube, box, I-shape and channel profiles, plus a polyline
 * region outline. Each Create*Section method makes a parameter object through
 * CreateCrossSectionParameter and copies the library profile name onto it. It reads the parametric
 * profile's values by list position, converts them from millimetres to metres with ToMetres, and
 * passes them to a shape-specific setter. CreateRectangleRegion stands alone and returns geometry
 * instead of a section.
 */
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry2D;
using Tekla.Structures.Catalogs;

namespace App.Singletons
{
	internal static partial class ProfileSectionFactory
	{
		/// <summary>
		/// Expects at least three entries, read as height, width and thickness. Each is cast with
		/// "as", so an entry of another type becomes null and throws NullReferenceException when
		/// its Value is read.
		/// </summary>
		internal static SyneLin.OpenModel.CrossSection.CrossSection CreateTubeSection(LibraryProfileItem cs, ParametricProfileItem profile, ProfileItem.ProfileItemSubTypeEnum pit)
		{
			CrossSectionParameter parameter = CreateCrossSectionParameter();
			parameter.Name = cs.ProfileName;
			ProfileItemParameter height = profile.aProfileItemParameters[0] as ProfileItemParameter;
			ProfileItemParameter width = profile.aProfileItemParameters[1] as ProfileItemParameter;
			ProfileItemParameter thickness = profile.aProfileItemParameters[2] as ProfileItemParameter;
			// Values arrive in millimetres, so 200 becomes 0.2.
			double a = height.Value.ToMetres();
			double b = width.Value.ToMetres();
			double t = thickness.Value.ToMetres();
			// MMToMeters is false because a, b and t were converted above.
			SetThinWalledRectangularHSectionParameters(parameter, t, a, b, 0.001, MMToMeters: false);
			return parameter;
		}
		/// <summary>
		/// Reads four entries by position and passes w as both width arguments.
		/// </summary>
		internal static SyneLin.OpenModel.CrossSection.CrossSection CreateBoxSection(LibraryProfileItem cs, ParametricProfileItem profile, ProfileItem.ProfileItemSubTypeEnum pit)
		{
			CrossSectionParameter parameter = CreateCrossSectionParameter();
			parameter.Name = cs.ProfileName;
			ProfileItemParameter width = profile.aProfileItemParameters[0] as ProfileItemParameter;
			ProfileItemParameter thickness = profile.aProfileItemParameters[1] as ProfileItemParameter;
			ProfileItemParameter flangeThickness = profile.aProfileItemParameters[2] as ProfileItemParameter;
			ProfileItemParameter radius = profile.aProfileItemParameters[3] as ProfileItemParameter;
			double w = width.Value.ToMetres();
			double height = flangeThickness.Value.ToMetres();
			double thk = thickness.Value.ToMetres();
			double t = radius.Value.ToMetres();
			// Subtracts twice the fourth value from the second. For example, 100 mm and 10 mm give
			// 0.1 − 0.02 = 0.08 m.
			thk -= t * 2.0;
			SetHSectionParameters(parameter, w, w, thk, height, t, t);
			return parameter;
		}
		internal static SyneLin.OpenModel.CrossSection.CrossSection CreateIShapeSection(LibraryProfileItem cs, ParametricProfileItem profile, ProfileItem.ProfileItemSubTypeEnum pit)
		{
			CrossSectionParameter parameter = CreateCrossSectionParameter();
			parameter.Name = cs.ProfileName;
			ProfileItemParameter width = profile.aProfileItemParameters[0] as ProfileItemParameter;
			ProfileItemParameter height = profile.aProfileItemParameters[1] as ProfileItemParameter;
			ProfileItemParameter weldedAngle = profile.aProfileItemParameters[2] as ProfileItemParameter;
			ProfileItemParameter thickness = profile.aProfileItemParameters[3] as ProfileItemParameter;
			double w = width.Value.ToMetres();
			double height2 = height.Value.ToMetres();
			double weldSize = weldedAngle.Value.ToMetres();
			double thk = thickness.Value.ToMetres();
			// The three trailing numbers and the false flag are passed exactly as written.
			SetStandardISectionParameters(parameter, w, height2, weldSize, thk, 1E-05, 0.001, 0.0, false);
			return parameter;
		}
		/// <summary>
		/// The Property key of each of the first two entries decides whether its value fills w or
		/// height2. A variable that neither branch assigns is passed as 0.0.
		/// </summary>
		internal static SyneLin.OpenModel.CrossSection.CrossSection CreateChannelSection(LibraryProfileItem cs, ParametricProfileItem profile, ProfileItem.ProfileItemSubTypeEnum pit)
		{
			CrossSectionParameter parameter = CreateCrossSectionParameter();
			parameter.Name = cs.ProfileName;
			ProfileItemParameter width = profile.aProfileItemParameters[0] as ProfileItemParameter;
			ProfileItemParameter height = profile.aProfileItemParameters[1] as ProfileItemParameter;
			ProfileItemParameter thickness = profile.aProfileItemParameters[2] as ProfileItemParameter;
			ProfileItemParameter thicknessBot = profile.aProfileItemParameters[3] as ProfileItemParameter;
			double thk = thickness.Value.ToMetres();
			double thkBot = thicknessBot.Value.ToMetres();
			double w = 0.0;
			double height2 = 0.0;
			// If the first entry carries ProfileWidthKey it supplies w; otherwise it supplies
			// height2.
			if (width.Property == ProfileWidthKey)
			{
				w = width.Value.ToMetres();
			}
			else
			{
				height2 = width.Value.ToMetres();
			}
			// The second entry runs after the first, so if both target the same variable, this
			// value replaces the earlier one.
			if (height.Property == FirstParameterKey)
			{
				height2 = height.Value.ToMetres();
			}
			else
			{
				w = height.Value.ToMetres();
				// Removes twice the bottom thickness. For example, 100 mm with an 8 mm bottom
				// gives 0.1 − 0.016 = 0.084 m.
				w -= thkBot * 2.0;
			}
			SetUPEProfileParameters(parameter, height2, w, thk, thkBot, 1E-05, 1E-05, 1E-05, 1E-05, 1E-05, false);
			return parameter;
		}
		/// <summary>
		/// Builds the outline as one start point followed by five line segments, with corners inset
		/// by half of chamPlTop. For example, width 0.2 and chamPlTop 0.01 put the right-hand x at
		/// 0.195.
		/// </summary>
		public static Region2D CreateRectangleRegion(double height, double width, double webThk, double chamPlTop, double chamPlBotom, double hingeRadius)
		{
			PolyLine2D polyLine2D = new PolyLine2D();
			Point2D point2D = new Point2D();
			point2D.X = width - chamPlTop * 0.5;
			// The start point's y subtracts the whole chamPlBotom, while the other inset corners
			// use half of chamPlTop.
			point2D.Y = height - chamPlBotom;
			polyLine2D.StartPoint = point2D;
			LineSegment2D segment1 = new LineSegment2D();
			Point2D point2D2 = new Point2D();
			point2D2.X = width - chamPlTop * 0.5;
			point2D2.Y = height - chamPlTop * 0.5;
			segment1.EndPoint = point2D2;
			polyLine2D.Segments.Add(segment1);
			LineSegment2D segment2 = new LineSegment2D();
			Point2D point2D3 = new Point2D();
			point2D3.X = chamPlTop * 0.5;
			point2D3.Y = height - chamPlTop * 0.5;
			segment2.EndPoint = point2D3;
			polyLine2D.Segments.Add(segment2);
			LineSegment2D segment3 = new LineSegment2D();
			Point2D point2D4 = new Point2D();
			point2D4.X = chamPlTop * 0.5;
			point2D4.Y = chamPlTop * 0.5;
			segment3.EndPoint = point2D4;
			polyLine2D.Segments.Add(segment3);
			LineSegment2D segment4 = new LineSegment2D();
			Point2D point2D5 = new Point2D();
			point2D5.X = webThk - chamPlTop * 0.5;
			point2D5.Y = chamPlTop * 0.5;
			segment4.EndPoint = point2D5;
			polyLine2D.Segments.Add(segment4);
			LineSegment2D segment5 = new LineSegment2D();
			Point2D point2D6 = new Point2D();
			point2D6.X = webThk - chamPlTop * 0.5;
			// The path ends at x = webThk − chamPlTop/2, y = hingeRadius. No segment is added from
			// there back to the start point.
			point2D6.Y = hingeRadius;
			segment5.EndPoint = point2D6;
			polyLine2D.Segments.Add(segment5);
			// The region gets only this outline, with no openings.
			Region2D region2D = new Region2D();
			region2D.Outline = polyLine2D;
			return region2D;
		}
	}
}
