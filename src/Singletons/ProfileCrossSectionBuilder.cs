/*
 * Builds cross-sections from Tekla catalog profile items, either by matching parameter property
 * names or by reading parameters at fixed positions. Each method creates a new
 * CrossSectionParameter named after the library profile and converts each millimetre value with
 * DoubleConverter.FromMillimeters. It then passes the values to a TemplateHelper setter that fills
 * in the shape. The caller picks the method. The positional methods rely on the catalog listing
 * parameters in the order each one assumes, and on every entry read being a ProfileItemParameter;
 * otherwise the `as` cast yields null and reading Value throws.
 */
namespace Singletons
{
	using SyneLin.OpenModel.CrossSection;
	using PrideZa.TeklaCBFEM2020;
	using Tekla.Structures.Catalogs;

	internal static partial class ProfileCrossSectionBuilder
	{
		internal static CrossSection CreateCrossSectionFromDimensions(LibraryProfileItem profile, ParametricProfileItem profileItem, ProfileItem.ProfileItemSubTypeEnum subType)
		{
			var cs = new CrossSectionParameter();
			cs.Name = profile.ProfileName;
			// Any dimension whose property name never appears stays 0 and is still passed to the
			// setter.
			double height = 0, width = 0, thickness = 0;
			double width1 = 0, width2 = 0, width3 = 0;

			// Order of parameters does not matter here. If a name occurs twice, the later value
			// overwrites the earlier one, and names matching no constant are ignored.
			foreach (ProfileItemParameter profparam in profileItem.aProfileItemParameters)
			{
				if (profparam.Property == Messages.PROFPARAM_HEIGHT)
				{
					height = DoubleConverter.FromMillimeters(profparam.Value);
				}
				else if (profparam.Property == Messages.PROFPARAM_WIDTH)
				{
					width = DoubleConverter.FromMillimeters(profparam.Value);
				}
				else if (profparam.Property == Messages.PROFPARAM_WIDTH1)
				{
					width1 = DoubleConverter.FromMillimeters(profparam.Value);
				}
				else if (profparam.Property == Messages.PROFPARAM_WIDTH3)
				{
					width3 = DoubleConverter.FromMillimeters(profparam.Value);
				}
				else if (profparam.Property == Messages.PROFPARAM_THICKNESS)
				{
					thickness = DoubleConverter.FromMillimeters(profparam.Value);
				}
				else if (profparam.Property == Messages.PROFPARAM_WIDTH2)
				{
					width2 = DoubleConverter.FromMillimeters(profparam.Value);
				}
			}

			cs.CrossSectionRotation = 0;
			// The argument order differs from the declaration order above: width1 and width3 come
			// before thickness, and plain width comes last.
			TemplateHelper.SetFromDimensions(cs, height, width1, width3, thickness, width2, width);
			return cs;
		}

		/// <summary>
		/// Reads the first four parameters by position, so the item must list at least four entries
		/// in the order the T-section setter expects.
		/// </summary>
		internal static CrossSection CreateStandardCrossSection(LibraryProfileItem profile, ParametricProfileItem profileItem, ProfileItem.ProfileItemSubTypeEnum subType)
		{
			var cs = new CrossSectionParameter();
			cs.Name = profile.ProfileName;
			ProfileItemParameter param1 = profileItem.aProfileItemParameters[0] as ProfileItemParameter;
			ProfileItemParameter param2 = profileItem.aProfileItemParameters[1] as ProfileItemParameter;
			ProfileItemParameter param3 = profileItem.aProfileItemParameters[2] as ProfileItemParameter;
			ProfileItemParameter param4 = profileItem.aProfileItemParameters[3] as ProfileItemParameter;
			double value1 = DoubleConverter.FromMillimeters(param1.Value);
			double value2 = DoubleConverter.FromMillimeters(param2.Value);
			double value3 = DoubleConverter.FromMillimeters(param3.Value);
			double value4 = DoubleConverter.FromMillimeters(param4.Value);

			// The first two values are swapped on the way in, and the fifth argument is half of
			// the third value, e.g. a third value of 10 mm gives 5 mm before conversion.
			TemplateHelper.SetTSection(cs, value2, value1, value3, value4, 0.5 * value3, 0.001, false, false);
			return cs;
		}

		internal static CrossSection CreateCrossSectionBySubType(LibraryProfileItem profile, ParametricProfileItem profileItem, ProfileItem.ProfileItemSubTypeEnum subType)
		{
			var cs = new CrossSectionParameter();
			cs.Name = profile.ProfileName;

			// The two unsymmetrical welded subtypes take separate widths and thicknesses for each
			// flange, read from positions 0 to 5.
			if (subType == ProfileItem.ProfileItemSubTypeEnum.PROFILE_I_WELDED_UNSYMMETRICAL || subType == ProfileItem.ProfileItemSubTypeEnum.PROFILE_I_WELDED_UNSYMMETRICAL2)
			{
				var height = profileItem.aProfileItemParameters[0] as ProfileItemParameter;
				var wallThickness = profileItem.aProfileItemParameters[1] as ProfileItemParameter;
				var flangeThickness1 = profileItem.aProfileItemParameters[2] as ProfileItemParameter;
				var flangeWidth1 = profileItem.aProfileItemParameters[3] as ProfileItemParameter;
				var flangeThickness2 = profileItem.aProfileItemParameters[4] as ProfileItemParameter;
				var flangeWidth2 = profileItem.aProfileItemParameters[5] as ProfileItemParameter;
				// Reading index 6 means these subtypes need at least seven parameter entries.
				var profValue = profileItem.aProfileItemParameters[6];
				double heightVal = DoubleConverter.FromMillimeters(height.Value);
				double wTVal = DoubleConverter.FromMillimeters(wallThickness.Value);
				double fT1Val = DoubleConverter.FromMillimeters(flangeThickness1.Value);
				double fW1Val = DoubleConverter.FromMillimeters(flangeWidth1.Value);
				double fT2Val = DoubleConverter.FromMillimeters(flangeThickness2.Value);
				double fW2Val = DoubleConverter.FromMillimeters(flangeWidth2.Value);
				// The web depth passed is the total height minus both flange thicknesses, e.g. 500
				// - 20 - 15 = 465 in millimetres before conversion; the wall thickness and both
				// flange thicknesses read above are passed after it.
				TemplateHelper.SetWeldedISection(cs, fW1Val, fW2Val, heightVal - fT1Val - fT2Val, wTVal, fT1Val, fT2Val);
			}
			else
			{
				// Every other subtype reads five parameters by position: height, width, wall
				// thickness, flange thickness and a fifth value.
				var height = profileItem.aProfileItemParameters[0] as ProfileItemParameter;
				var width = profileItem.aProfileItemParameters[1] as ProfileItemParameter;
				var wallThickness = profileItem.aProfileItemParameters[2] as ProfileItemParameter;
				var flangeThickness = profileItem.aProfileItemParameters[3] as ProfileItemParameter;
				var param5 = profileItem.aProfileItemParameters[4] as ProfileItemParameter;
				double heightVal = DoubleConverter.FromMillimeters(height.Value);
				double widthVal = DoubleConverter.FromMillimeters(width.Value);
				double wTVal = DoubleConverter.FromMillimeters(wallThickness.Value);
				double fTVal = DoubleConverter.FromMillimeters(flangeThickness.Value);
				double value5 = DoubleConverter.FromMillimeters(param5.Value);

				if (subType == ProfileItem.ProfileItemSubTypeEnum.PROFILE_I_HOT_ROLLED || subType == ProfileItem.ProfileItemSubTypeEnum.PROFILE_I_WELDED_SYMMETRICAL)
				{
					// The web depth is the height minus two equal flange thicknesses, e.g. 300 - 2
					// × 10.7 = 278.6 mm before conversion.
					TemplateHelper.SetISection(cs, widthVal, heightVal - 2 * fTVal, wTVal, fTVal);
				}
				else
				{
					// Remaining subtypes use the general setter with the full height, and the
					// fifth parameter is passed in two argument positions.
					TemplateHelper.SetGeneralISection(cs, heightVal, widthVal, wTVal, fTVal, value5, 0.001, value5, 0);
				}
			}

			return cs;
		}
	}
}
