/*
 * Converts a Tekla catalog parametric profile into an OpenModel CrossSectionParameter, with one
 * builder per profile variant in this part of the partial factory class. Every builder follows the
 * same path. It creates a new section, copies the library profile name onto it and reads the
 * catalog parameters by fixed position. It then converts the length parameters to metres and the
 * last parameter from degrees to radians, and passes chosen lengths to a helper that receives the
 * section. The builders keep no shared state and can be called in any order. They differ only in
 * how many parameters they expect, where the angle sits and which values reach the helper.
 */
using SyneLin.OpenModel.CrossSection;
using System;
using System.Collections;

using Tc = Tekla.Structures.Catalogs;

namespace App.Singletons
{
    internal static partial class ProfileSectionFactory
    {
        /// <summary>
        /// Expects at least ten catalog parameters, with the angle at position 9; a shorter list
        /// makes the ArrayList indexer throw ArgumentOutOfRangeException before any section is
        /// returned.
        /// </summary>
        internal static CrossSection BuildSlopedSection(Tc.LibraryProfileItem libraryProfileItem, Tc.ParametricProfileItem parametricProfileItem, Tc.ProfileItem.ProfileItemSubTypeEnum subType)
        {
            CrossSectionParameter openModel = new CrossSectionParameter();
            // The name comes from the library item while every dimension comes from the parametric
            // item, so both arguments must describe the same profile.
            openModel.Name = libraryProfileItem.ProfileName;

            ArrayList parameters = parametricProfileItem.aProfileItemParameters;
            // The as-cast yields null for an entry of any other type, so reading Value on it below
            // throws NullReferenceException rather than skipping the entry.
            Tc.ProfileItemParameter parameter0 = parameters[0] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter parameter1 = parameters[1] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter parameter2 = parameters[2] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter parameter3 = parameters[3] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter parameter4 = parameters[4] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter parameter5 = parameters[5] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter parameter6 = parameters[6] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter parameter7 = parameters[7] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter parameter8 = parameters[8] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter rotation = parameters[9] as Tc.ProfileItemParameter;

            // Each catalog length passes through UnitExtensions.ToMetres so the section is
            // described in metres; the angle is not converted this way because it is not a length.
            double value0 = UnitExtensions.ToMetres(parameter0.Value);
            double value1 = UnitExtensions.ToMetres(parameter1.Value);
            double value2 = UnitExtensions.ToMetres(parameter2.Value);
            double value3 = UnitExtensions.ToMetres(parameter3.Value);
            double value4 = UnitExtensions.ToMetres(parameter4.Value);
            double value5 = UnitExtensions.ToMetres(parameter5.Value);
            double value6 = UnitExtensions.ToMetres(parameter6.Value);
            double value7 = UnitExtensions.ToMetres(parameter7.Value);
            double value8 = UnitExtensions.ToMetres(parameter8.Value);
            // Degrees become radians by multiplying by π/180, so a catalog value of 90 gives about
            // 1.5708.
            double rot = rotation.Value * Math.PI / 180.0;

            // Holder115 merges positions 4 and 3 into one value, which takes the place that the
            // flat builder gives to position 3 alone.
            double combined = Holder115.Invoke(value4, value3);
            // The section object passed here is the one returned, so whatever the helper sets on
            // it is the result; the argument order is position 0, the merged value, then positions
            // 1 and 2.
            SingletonHolder0092.Invoke(openModel, value0, combined, value1, value2);
            return openModel;
        }

        /// <summary>
        /// Expects at least nine catalog parameters, with the angle at position 8 instead of 9 as
        /// in the sloped builder.
        /// </summary>
        internal static CrossSection BuildFlatSection(Tc.LibraryProfileItem libraryProfileItem, Tc.ParametricProfileItem parametricProfileItem, Tc.ProfileItem.ProfileItemSubTypeEnum subType)
        {
            CrossSectionParameter openModel = new CrossSectionParameter();
            openModel.Name = libraryProfileItem.ProfileName;

            ArrayList parameters = parametricProfileItem.aProfileItemParameters;
            Tc.ProfileItemParameter parameter0 = parameters[0] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter parameter1 = parameters[1] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter parameter2 = parameters[2] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter parameter3 = parameters[3] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter parameter4 = parameters[4] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter parameter5 = parameters[5] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter parameter6 = parameters[6] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter parameter7 = parameters[7] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter rotation = parameters[8] as Tc.ProfileItemParameter;

            double value0 = UnitExtensions.ToMetres(parameter0.Value);
            double value1 = UnitExtensions.ToMetres(parameter1.Value);
            double value2 = UnitExtensions.ToMetres(parameter2.Value);
            double value3 = UnitExtensions.ToMetres(parameter3.Value);
            double value4 = UnitExtensions.ToMetres(parameter4.Value);
            double value5 = UnitExtensions.ToMetres(parameter5.Value);
            UnitExtensions.ToMetres(parameter6.Value);
            double value7 = UnitExtensions.ToMetres(parameter7.Value);
            double rot = rotation.Value * Math.PI / 180.0;

            // Unlike the sloped and angled builders, this one passes position 3 straight to the
            // helper without merging it with position 4.
            SingletonHolder0092.Invoke(openModel, value0, value3, value1, value2);
            return openModel;
        }

        /// <summary>
        /// Uses the same nine-entry parameter layout as the flat builder, with the angle at
        /// position 8, but fills the section the same way the sloped builder does.
        /// </summary>
        internal static CrossSection BuildAngledSection(Tc.LibraryProfileItem libraryProfileItem, Tc.ParametricProfileItem parametricProfileItem, Tc.ProfileItem.ProfileItemSubTypeEnum subType)
        {
            CrossSectionParameter openModel = new CrossSectionParameter();
            openModel.Name = libraryProfileItem.ProfileName;

            ArrayList parameters = parametricProfileItem.aProfileItemParameters;
            Tc.ProfileItemParameter parameter0 = parameters[0] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter parameter1 = parameters[1] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter parameter2 = parameters[2] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter parameter3 = parameters[3] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter parameter4 = parameters[4] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter parameter5 = parameters[5] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter parameter6 = parameters[6] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter parameter7 = parameters[7] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter rotation = parameters[8] as Tc.ProfileItemParameter;

            double value0 = UnitExtensions.ToMetres(parameter0.Value);
            double value1 = UnitExtensions.ToMetres(parameter1.Value);
            double value2 = UnitExtensions.ToMetres(parameter2.Value);
            double value3 = UnitExtensions.ToMetres(parameter3.Value);
            double value4 = UnitExtensions.ToMetres(parameter4.Value);
            double value5 = UnitExtensions.ToMetres(parameter5.Value);
            double value6 = UnitExtensions.ToMetres(parameter6.Value);
            UnitExtensions.ToMetres(parameter7.Value);
            double rot = rotation.Value * Math.PI / 180.0;

            // As in the sloped builder, positions 4 and 3 are merged before filling, so any change
            // to Holder115 affects both variants.
            double combined = Holder115.Invoke(value4, value3);
            SingletonHolder0092.Invoke(openModel, value0, combined, value1, value2);
            return openModel;
        }

        /// <summary>
        /// Reads nine parameters with the angle at position 8, but fills the section through
        /// Holder138 rather than the helper the other three builders share.
        /// </summary>
        internal static CrossSection BuildTaperedSection(Tc.LibraryProfileItem libraryProfileItem, Tc.ParametricProfileItem parametricProfileItem, Tc.ProfileItem.ProfileItemSubTypeEnum subType)
        {
            CrossSectionParameter openModel = new CrossSectionParameter();
            openModel.Name = libraryProfileItem.ProfileName;

            ArrayList parameters = parametricProfileItem.aProfileItemParameters;
            Tc.ProfileItemParameter parameter0 = parameters[0] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter parameter1 = parameters[1] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter parameter2 = parameters[2] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter parameter3 = parameters[3] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter parameter4 = parameters[4] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter parameter5 = parameters[5] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter parameter6 = parameters[6] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter parameter7 = parameters[7] as Tc.ProfileItemParameter;
            Tc.ProfileItemParameter rotation = parameters[8] as Tc.ProfileItemParameter;

            double value0 = UnitExtensions.ToMetres(parameter0.Value);
            double value1 = UnitExtensions.ToMetres(parameter1.Value);
            double value2 = UnitExtensions.ToMetres(parameter2.Value);
            double value3 = UnitExtensions.ToMetres(parameter3.Value);
            double value4 = UnitExtensions.ToMetres(parameter4.Value);
            double value5 = UnitExtensions.ToMetres(parameter5.Value);
            double value6 = UnitExtensions.ToMetres(parameter6.Value);
            double value7 = UnitExtensions.ToMetres(parameter7.Value);
            double rot = rotation.Value * Math.PI / 180.0;

            // The argument order here differs from the other builders: position 3 comes first,
            // then positions 0 and 1, the fixed 0.001 literal, position 2 and a false flag.
            Holder138.Invoke(openModel, value3, value0, value1, 0.001, value2, false);
            return openModel;
        }
    }
}
