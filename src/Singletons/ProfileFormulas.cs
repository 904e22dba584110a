/*
 * Reads a steel profile's dimensions and uses them to fill a ShapeSection, one public static
 * method per profile shape. Each Build method reads the values it needs through Read, which
 * fetches a double from the Advance Steel ProfileType and passes it through InstanceHolder082. It
 * then hands them to a shape-specific Invoke call in the order that call takes. The class holds no
 * state, so the builders can be called in any order. Channel, tube and hollow builders adjust or
 * choose values before passing them on; the rest forward what they read.
 */
using Autodesk.AdvanceSteel.Profiles;

namespace Singletons
{
	internal static class ProfileFormulas
	{
		/// <summary>
		/// Integer casts of ProfileType.eCommonData used as the keys Read looks up; each builder
		/// reads only the keys its shape needs.
		/// </summary>
		private const ProfileType.eCommonData Width = (ProfileType.eCommonData)1;
		private const ProfileType.eCommonData Height = (ProfileType.eCommonData)2;
		private const ProfileType.eCommonData WebThickness = (ProfileType.eCommonData)3;
		private const ProfileType.eCommonData FlangeThickness = (ProfileType.eCommonData)4;
		private const ProfileType.eCommonData RootRadius = (ProfileType.eCommonData)5;
		private const ProfileType.eCommonData ToeRadius = (ProfileType.eCommonData)6;
		private const ProfileType.eCommonData CornerRadius = (ProfileType.eCommonData)15;

		/// <summary>
		/// Converts first and returns the result, so every builder gets values that have already
		/// passed through InstanceHolder082.
		/// </summary>
		private static double Read(ProfileType advanceProfile, ProfileType.eCommonData data)
		{
			return InstanceHolder082.Invoke(GladeHolder.GetDoubleObjectContent(advanceProfile, data));
		}

		public static void BuildAngleProfile(ProfileType advanceProfile, ShapeSection section)
		{
			double height = Read(advanceProfile, Height);
			double width = Read(advanceProfile, Width);
			double flangeThickness = Read(advanceProfile, FlangeThickness);
			double webThickness = Read(advanceProfile, WebThickness);
			double rootRadius = Read(advanceProfile, RootRadius);
			double toeRadius = Read(advanceProfile, ToeRadius);
			// A literal 0 is passed in the slot after the root radius, so no stored value reaches
			// that argument for angles.
			SelfInstanceHolder102.Invoke(section, height, width, webThickness, flangeThickness, rootRadius, 0d, toeRadius);
		}

		public static void BuildChannelProfile(ProfileType advanceProfile, ShapeSection section)
		{
			double height = Read(advanceProfile, Height);
			double width = Read(advanceProfile, Width);
			double webThickness = Read(advanceProfile, WebThickness);
			double flangeThickness = Read(advanceProfile, FlangeThickness);
			double cornerRadius = Read(advanceProfile, CornerRadius);
			double rootRadius = Read(advanceProfile, RootRadius);
			double toeRadius = Read(advanceProfile, ToeRadius);
			// Any radius for which SingletonHolder0242 reports true at tolerance 1e-09 is replaced
			// by a tenth of the web thickness before the limit checks run.
			cornerRadius = SingletonHolder0242.Invoke(cornerRadius, 1e-09) ? webThickness / 10d : cornerRadius;
			rootRadius = SingletonHolder0242.Invoke(rootRadius, 1e-09) ? webThickness / 10d : rootRadius;
			toeRadius = SingletonHolder0242.Invoke(toeRadius, 1e-09) ? webThickness / 10d : toeRadius;
			// The limit shares the tenth-of-web value used by the fallbacks above. A web thickness
			// of 8 gives a limit of 0.8, and any radius for which StateHolder074 reports true
			// against it is set to 0.8.
			double limit = webThickness * 0.1;
			if (StateHolder074.Invoke(rootRadius, limit, 1e-10))
			{
				rootRadius = limit;
			}
			if (StateHolder074.Invoke(cornerRadius, limit, 1e-10))
			{
				cornerRadius = limit;
			}
			if (StateHolder074.Invoke(toeRadius, limit, 1e-10))
			{
				toeRadius = limit;
			}
			// The three clamped radii go in root, corner, toe order, followed by two 1e-05
			// tolerances and a false flag.
			ConstantGroup114.Invoke(section, height, width, webThickness, flangeThickness, rootRadius, cornerRadius, toeRadius, 1e-05, 1e-05, false);
		}

		public static void BuildBoxProfile(ProfileType advanceProfile, ShapeSection section)
		{
			double height = Read(advanceProfile, Height);
			double width = Read(advanceProfile, Width);
			double flangeThickness = Read(advanceProfile, FlangeThickness);
			double webThickness = Read(advanceProfile, WebThickness);
			double rootRadius = Read(advanceProfile, RootRadius);
			double toeRadius = Read(advanceProfile, ToeRadius);
			Sentinel145.Invoke(section, height, width, webThickness, flangeThickness, rootRadius, 0d, toeRadius, false);
		}

		public static void BuildFlatBarProfile(ProfileType advanceProfile, ShapeSection section)
		{
			// Unlike Read, this halves the raw value before conversion, so a stored height of 100
			// reaches SingletonHolder1063 as 50.
			double halfHeight = InstanceHolder082.Invoke(GladeHolder.GetDoubleObjectContent(advanceProfile, Height) / 2d);
			double webThickness = Read(advanceProfile, WebThickness);
			SingletonHolder1063.Invoke(section, halfHeight, webThickness);
		}

		public static void BuildTeeProfile(ProfileType advanceProfile, ShapeSection section)
		{
			double height = Read(advanceProfile, Height);
			double width = Read(advanceProfile, Width);
			double flangeThickness = Read(advanceProfile, FlangeThickness);
			double toeRadius = Read(advanceProfile, ToeRadius);
			// The toe radius is passed twice, filling both radius slots, and 0 fills the slot
			// after them.
			InstanceHolder0842.Invoke(section, height, width, flangeThickness, toeRadius, toeRadius, 0d, false, false);
		}

		public static void BuildZedProfile(ProfileType advanceProfile, ShapeSection section)
		{
			double height = Read(advanceProfile, Height);
			double width = Read(advanceProfile, Width);
			double flangeThickness = Read(advanceProfile, FlangeThickness);
			double rootRadius = Read(advanceProfile, RootRadius);
			double toeRadius = Read(advanceProfile, ToeRadius);
			// Width is passed before height here, the reverse of the other builders, and toe
			// radius comes before root radius.
			Sentinel137.Invoke(section, width, height, flangeThickness, toeRadius, rootRadius, 0d);
		}

		public static void BuildRoundBarProfile(ProfileType advanceProfile, ShapeSection section)
		{
			double height = Read(advanceProfile, Height);
			SingletonHolder41.Invoke(section, height);
		}

		public static void BuildPlateProfile(ProfileType advanceProfile, ShapeSection section)
		{
			double height = Read(advanceProfile, Height);
			double width = Read(advanceProfile, Width);
			StateHolder136.Invoke(section, width, height);
		}

		public static void BuildTubeProfile(ProfileType advanceProfile, ShapeSection section)
		{
			double height = Read(advanceProfile, Height);
			double width = Read(advanceProfile, Width);
			// Tube and hollow share the same thickness and radius selection, including the
			// fallback values.
			double thickness = SelectThickness(advanceProfile);
			double radius = SelectRadius(advanceProfile);
			InstanceHolder0523.Invoke(section, height, width, thickness, radius, false);
		}

		public static void BuildHollowProfile(ProfileType advanceProfile, ShapeSection section)
		{
			double height = Read(advanceProfile, Height);
			double width = Read(advanceProfile, Width);
			double thickness = SelectThickness(advanceProfile);
			double radius = SelectRadius(advanceProfile);
			// The fifth dimension is derived as a quarter of the width, so a width of 200 passes
			// 50.
			double quarterWidth = width / 4d;
			SelfInstanceHolder24.Invoke(section, height, width, thickness, radius, quarterWidth, false);
		}

		private static double SelectThickness(ProfileType advanceProfile)
		{
			double flangeThickness = Read(advanceProfile, FlangeThickness);
			double webThickness = Read(advanceProfile, WebThickness);
			// Flange thickness is used when InstanceHolder1323 reports true for (flange, web,
			// 1e-10); otherwise web thickness. If SingletonHolder0242 then reports true for the
			// chosen value, 0.01 is returned instead.
			double thickness = InstanceHolder1323.Invoke(flangeThickness, webThickness, 1e-10) ? flangeThickness : webThickness;
			return SingletonHolder0242.Invoke(thickness, 1e-09) ? 0.01 : thickness;
		}

		private static double SelectRadius(ProfileType advanceProfile)
		{
			double rootRadius = Read(advanceProfile, RootRadius);
			double toeRadius = Read(advanceProfile, ToeRadius);
			double cornerRadius = Read(advanceProfile, CornerRadius);
			// The corner radius is kept unless SingletonHolder0242 reports true for it. In that
			// case the toe or root radius is picked by InstanceHolder1323, and 0.005 is returned
			// if that pick also reports true.
			double radius = SingletonHolder0242.Invoke(cornerRadius, 1e-09)
				? (InstanceHolder1323.Invoke(toeRadius, rootRadius, 1e-10) ? toeRadius : rootRadius)
				: cornerRadius;
			return SingletonHolder0242.Invoke(radius, 1e-09) ? 0.005 : radius;
		}
	}
}
