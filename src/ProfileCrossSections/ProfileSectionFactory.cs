/*
 * Builds a cross-section object from a Tekla catalog profile. Each of the three builders creates a
 * fresh parameter object and binds the converted library profile item to it. It then reads the
 * parametric profile's parameters by position and hands four numbers to CrossSectionFiller.Fill on
 * that same object, which is returned. Each builder picks one of two branches by comparing the
 * subtype's integer value with its own constant: the matching branch passes a stored value in
 * Fill's second slot, and any other subtype passes a value from AngleCalculator.Calculate there
 * instead. The class keeps no state, so the builders can be called in any order.
 */
using System;

namespace ProfileCrossSections
{
	/// <summary>
	/// The three builders follow one pattern and differ only in how many parameters each branch
	/// needs and which positions feed the four Fill slots, so a change to one mapping does not
	/// carry over to the others.
	/// </summary>
	internal static class ProfileSectionFactory
	{
		/// <summary>
		/// Compared with the integer value of the subtype enum in BuildCrossSectionSubType17001;
		/// only an exact match selects that method's direct branch.
		/// </summary>
		private const int SubType17001 = 17001;

		/// <summary>
		/// Compared with the integer value of the subtype enum in BuildCrossSectionSubType18001;
		/// any other value takes that method's angle branch.
		/// </summary>
		private const int SubType18001 = 18001;

		/// <summary>
		/// Compared with the integer value of the subtype enum in BuildCrossSectionSubType19001;
		/// any other value takes that method's angle branch.
		/// </summary>
		private const int SubType19001 = 19001;

		/// <summary>
		/// Fill receives positions 0, 3, 1, 2 in the direct branch, and positions 0, angle, 1, 2
		/// otherwise, where the angle comes from positions 7 and 3.
		/// </summary>
		internal static SyneLin.OpenModel.CrossSection.CrossSection BuildCrossSectionSubType17001(Tekla.Structures.Catalogs.LibraryProfileItem libraryProfileItem, Tekla.Structures.Catalogs.ParametricProfileItem parametricProfileItem, Tekla.Structures.Catalogs.ProfileItem.ProfileItemSubTypeEnum subType)
		{
			// Binding happens before any parameter is read, so both branches start from an object
			// that already carries the converted library data, and Fill's values are applied on
			// top of it.
			SyneLin.OpenModel.CrossSection.CrossSectionParameter crossSectionParameter = CrossSectionParameterFactory.Create();
			ParameterBinder.Bind(crossSectionParameter, LibraryProfileItemConverter.Convert(libraryProfileItem));
			// result and crossSectionParameter are the same object; it is returned as a
			// CrossSection, so whatever Fill sets on it is what callers receive.
			SyneLin.OpenModel.CrossSection.CrossSectionParameter result = crossSectionParameter;
			// The enum is cast to int to compare it with the plain constant; every other subtype,
			// whether the enum names it or not, falls to the else branch.
			if ((int)subType == SubType17001)
			{
				// Positions 0 to 5 are fetched, so the parametric item must expose at least six
				// parameters. The as cast yields null instead of throwing when an entry is not a
				// ProfileItemParameter. Each lookup calls GetParameters again, so positions must
				// mean the same entries on every call.
				Tekla.Structures.Catalogs.ProfileItemParameter parameter0 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 0) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter1 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 1) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter2 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 2) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter3 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 3) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter4 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 4) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter5 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 5) as Tekla.Structures.Catalogs.ProfileItemParameter;
				double value0 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter0));
				double value1 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter1));
				double value2 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter2));
				double value3 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter3));
				ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter4));
				ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter5));
				// Argument order differs from index order: if positions 0 to 3 read 200, 10, 8 and
				// 100, Fill receives 200, 100, 10, 8, with position 3 in the second slot.
				CrossSectionFiller.Fill(result, value0, value3, value1, value2);
			}
			else
			{
				// This branch fetches positions 0 to 7, so it needs at least eight parameters, two
				// more than the direct branch.
				Tekla.Structures.Catalogs.ProfileItemParameter parameter0 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 0) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter1 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 1) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter2 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 2) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter3 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 3) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter4 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 4) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter5 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 5) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter6 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 6) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter7 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 7) as Tekla.Structures.Catalogs.ProfileItemParameter;
				double value0 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter0));
				double value1 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter1));
				double value2 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter2));
				double value3 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter3));
				ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter4));
				ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter5));
				double value6 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter6));
				// The value at position 7 and value3 go to AngleCalculator.Calculate. Its result
				// takes the second Fill slot, which the direct branch fills with value3 itself.
				double angle = AngleCalculator.Calculate(ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter7)), value3);
				// Slots one, three and four keep the same sources as the direct branch, positions
				// 0, 1 and 2, so only the second slot depends on the subtype.
				CrossSectionFiller.Fill(result, value0, angle, value1, value2);
			}
			// Both branches reach this return. The method has no throw or early exit of its own,
			// so any failure comes from the helpers it calls.
			return result;
		}

		/// <summary>
		/// Follows the 17001 builder, but the fourth Fill slot comes from position 4 in the direct
		/// branch and position 6 in the other. The angle input is position 5 rather than 7.
		/// </summary>
		internal static SyneLin.OpenModel.CrossSection.CrossSection BuildCrossSectionSubType18001(Tekla.Structures.Catalogs.LibraryProfileItem libraryProfileItem, Tekla.Structures.Catalogs.ParametricProfileItem parametricProfileItem, Tekla.Structures.Catalogs.ProfileItem.ProfileItemSubTypeEnum subType)
		{
			SyneLin.OpenModel.CrossSection.CrossSectionParameter crossSectionParameter = CrossSectionParameterFactory.Create();
			ParameterBinder.Bind(crossSectionParameter, LibraryProfileItemConverter.Convert(libraryProfileItem));
			SyneLin.OpenModel.CrossSection.CrossSectionParameter result = crossSectionParameter;
			// Only an exact match with the 18001 constant takes this branch; every other subtype
			// value is handled as the angle case.
			if ((int)subType == SubType18001)
			{
				// Positions 0 to 4 are fetched, so this branch needs at least five parameters.
				Tekla.Structures.Catalogs.ProfileItemParameter parameter0 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 0) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter1 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 1) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter2 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 2) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter3 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 3) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter4 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 4) as Tekla.Structures.Catalogs.ProfileItemParameter;
				double value0 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter0));
				double value1 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter1));
				double value2 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter2));
				double value3 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter3));
				double value4 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter4));
				// If positions 0 to 4 read 300, 12, 9, 150 and 6, Fill receives 300, 150, 12, 6:
				// position 3 goes second and position 4 goes fourth.
				CrossSectionFiller.Fill(result, value0, value3, value1, value4);
			}
			else
			{
				// Positions 0 to 6 are fetched, so this branch needs at least seven parameters.
				Tekla.Structures.Catalogs.ProfileItemParameter parameter0 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 0) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter1 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 1) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter2 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 2) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter3 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 3) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter4 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 4) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter5 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 5) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter6 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 6) as Tekla.Structures.Catalogs.ProfileItemParameter;
				double value0 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter0));
				double value1 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter1));
				double value2 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter2));
				double value3 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter3));
				double value4 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter4));
				double value5 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter5));
				double value6 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter6));
				// The angle is derived from positions 5 and 3, in that argument order; swapping
				// them changes what Calculate is given.
				double angle = AngleCalculator.Calculate(value5, value3);
				// The fourth slot takes position 6 here, where the direct branch uses position 4,
				// so the two branches do not share a mapping past the first slot.
				CrossSectionFiller.Fill(result, value0, angle, value1, value6);
			}
			return result;
		}

		/// <summary>
		/// The direct branch maps the same positions as the 17001 builder (0, 3, 1, 2). The other
		/// branch takes its angle from positions 5 and 3, as the 18001 builder does, but keeps
		/// position 2 in the fourth slot.
		/// </summary>
		internal static SyneLin.OpenModel.CrossSection.CrossSection BuildCrossSectionSubType19001(Tekla.Structures.Catalogs.LibraryProfileItem libraryProfileItem, Tekla.Structures.Catalogs.ParametricProfileItem parametricProfileItem, Tekla.Structures.Catalogs.ProfileItem.ProfileItemSubTypeEnum subType)
		{
			SyneLin.OpenModel.CrossSection.CrossSectionParameter crossSectionParameter = CrossSectionParameterFactory.Create();
			ParameterBinder.Bind(crossSectionParameter, LibraryProfileItemConverter.Convert(libraryProfileItem));
			SyneLin.OpenModel.CrossSection.CrossSectionParameter result = crossSectionParameter;
			// Only an exact match with the 19001 constant takes this branch; any other subtype,
			// including the other two constants, takes the angle branch.
			if ((int)subType == SubType19001)
			{
				// Positions 0 to 4 are fetched, so this branch needs at least five parameters.
				Tekla.Structures.Catalogs.ProfileItemParameter parameter0 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 0) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter1 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 1) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter2 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 2) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter3 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 3) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter4 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 4) as Tekla.Structures.Catalogs.ProfileItemParameter;
				double value0 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter0));
				double value1 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter1));
				double value2 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter2));
				double value3 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter3));
				_ = ProfileItemParameterValue.GetValue(parameter4) * Math.PI / 180.0;
				// If positions 0 to 3 read 250, 11, 7 and 120, Fill receives 250, 120, 11, 7.
				CrossSectionFiller.Fill(result, value0, value3, value1, value2);
			}
			else
			{
				// Positions 0 to 6 are fetched, so this branch needs at least seven parameters.
				Tekla.Structures.Catalogs.ProfileItemParameter parameter0 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 0) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter1 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 1) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter2 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 2) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter3 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 3) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter4 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 4) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter5 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 5) as Tekla.Structures.Catalogs.ProfileItemParameter;
				Tekla.Structures.Catalogs.ProfileItemParameter parameter6 = ProfileItemParameterList.GetItem(ParametricProfileParameterCollection.GetParameters(parametricProfileItem), 6) as Tekla.Structures.Catalogs.ProfileItemParameter;
				double value0 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter0));
				double value1 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter1));
				double value2 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter2));
				double value3 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter3));
				double value4 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter4));
				double value5 = ParameterValueReader.Read(ProfileItemParameterValue.GetValue(parameter5));
				_ = ProfileItemParameterValue.GetValue(parameter6) * Math.PI / 180.0;
				// The angle comes from positions 5 and 3, the same inputs the 18001 builder uses,
				// and replaces value3 in the second slot.
				double angle = AngleCalculator.Calculate(value5, value3);
				// The first, third and fourth slots take positions 0, 1 and 2, as in this method's
				// direct branch.
				CrossSectionFiller.Fill(result, value0, angle, value1, value2);
			}
			// The object returned here is the one created and bound at the start, now carrying the
			// values Fill applied in whichever branch ran.
			return result;
		}
	}
}
