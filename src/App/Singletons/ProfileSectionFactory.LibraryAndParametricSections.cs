/*
 * Turns catalog profile items into named CrossSection objects, with one builder method per profile
 * kind. Each method creates an empty section with Sentinel131, names it from the library item
 * through EntropyPoolHolder, and converts each dimension to metres with UnitExtensions.ToMetres.
 * It then hands the section and its dimensions to a single shape-specific call that fills the
 * section in. The library builders look values up by key in the set that ReadProfileParameters
 * returns, while the parametric builders read them by position from the list that
 * SingletonHolder049 returns. Every method returns the same section object it created, after the
 * builder call has filled it.
 */
using System;

using Tekla.Structures.Catalogs;

using SyneLin.OpenModel.CrossSection;

namespace App.Singletons
{
    internal static partial class ProfileSectionFactory
    {
        /// <summary>
        /// Builds a section from a library item whose dimensions are looked up by key. Every key
        /// except FifteenthParameterKey is read without a presence check, so the parameter set must
        /// contain all of them.
        /// </summary>
        internal static CrossSection BuildLibrarySection(LibraryProfileItem profileItem)
        {
            var parameters = ReadProfileParameters(profileItem);

            var section = Sentinel131.Invoke();

            section.Name = EntropyPoolHolder.Get(profileItem);

            // The two thickness-related values are merged through InstanceHolder0222 rather than
            // added, unlike BuildLibraryAveragedSection, which sums the same pair.
            var combinedThickness = InstanceHolder0222.Invoke(UnitExtensions.ToMetres(Convert.ToDouble(parameters[SeventhParameterKey])), UnitExtensions.ToMetres(Convert.ToDouble(parameters[BottomHeightKey])));
            var profileWidth = UnitExtensions.ToMetres(Convert.ToDouble(parameters[ProfileWidthKey]));
            var height = UnitExtensions.ToMetres(Convert.ToDouble(parameters[ThirteenthParameterKey]));

            // The width comes from FifteenthParameterKey when that key exists. Otherwise it falls
            // back to combining the two radius values through InstanceHolder0222, so items lacking
            // the key still produce a width.
            var width = 0.0d;
            if (parameters.ContainsKey(FifteenthParameterKey))
                width = UnitExtensions.ToMetres(Convert.ToDouble(parameters[FifteenthParameterKey]));
            else
                width = InstanceHolder0222.Invoke(UnitExtensions.ToMetres(Convert.ToDouble(parameters[RadiusAKey])), UnitExtensions.ToMetres(Convert.ToDouble(parameters[RadiusBKey])));

            // Argument order matters: combined thickness, profile width and height come first,
            // then width, with a literal value and a false flag between and after them. Swapping
            // positions changes the resulting geometry without any error.
            Holder1432.Invoke(section, combinedThickness, profileWidth, height, 0.001, width, false);

            return section;
        }

        /// <summary>
        /// Keys here come from ResourceStrings by numeric id rather than from named constants. All
        /// five must resolve and be present in the parameter set, because none is checked before
        /// indexing.
        /// </summary>
        internal static CrossSection BuildLibraryNumericSection(LibraryProfileItem profileItem)
        {
            var parameters = ReadProfileParameters(profileItem);

            var section = Sentinel131.Invoke();

            section.Name = EntropyPoolHolder.Get(profileItem);

            // numericSection refers to the same object as section, so filling it also fills the
            // returned value.
            var numericSection = section;

            var firstDimension = UnitExtensions.ToMetres(Convert.ToDouble(parameters[ResourceStrings.GetString(7401)]));
            var secondDimension = UnitExtensions.ToMetres(Convert.ToDouble(parameters[ResourceStrings.GetString(7357)]));
            var thirdDimension = UnitExtensions.ToMetres(Convert.ToDouble(parameters[ResourceStrings.GetString(9734)]));
            var fourthDimension = UnitExtensions.ToMetres(Convert.ToDouble(parameters[ResourceStrings.GetString(9763)]));
            var fifthDimension = UnitExtensions.ToMetres(Convert.ToDouble(parameters[ResourceStrings.GetString(9782)]));

            // The five dimensions reach SingletonHolder0983 in the order they were read, with two
            // literal values placed between them.
            SingletonHolder0983.Invoke(numericSection, firstDimension, secondDimension, thirdDimension, 0.001, fourthDimension, fifthDimension, 0.001, false);

            return section;
        }

        /// <summary>
        /// Takes the same inputs as BuildLibrarySection, but the thickness pair is added directly.
        /// The width is always taken from the radius pair, with no FifteenthParameterKey lookup.
        /// </summary>
        internal static CrossSection BuildLibraryAveragedSection(LibraryProfileItem profileItem)
        {
            var section = Sentinel131.Invoke();

            section.Name = EntropyPoolHolder.Get(profileItem);

            var parameters = ReadProfileParameters(profileItem);

            var combinedThickness = UnitExtensions.ToMetres(Convert.ToDouble(parameters[SeventhParameterKey])) + UnitExtensions.ToMetres(Convert.ToDouble(parameters[BottomHeightKey]));
            var profileWidth = UnitExtensions.ToMetres(Convert.ToDouble(parameters[ProfileWidthKey]));
            var height = UnitExtensions.ToMetres(Convert.ToDouble(parameters[ThirteenthParameterKey]));
            var width = InstanceHolder0222.Invoke(UnitExtensions.ToMetres(Convert.ToDouble(parameters[RadiusAKey])), UnitExtensions.ToMetres(Convert.ToDouble(parameters[RadiusBKey])));

            Holder138.Invoke(section, combinedThickness, profileWidth, height, 0.001, width, false);

            return section;
        }

        /// <summary>
        /// Reads dimensions by position rather than by key, so the list order decides which value
        /// is which. The list must hold at least five entries for subtype 22001 and seven
        /// otherwise, or indexing fails.
        /// </summary>
        internal static CrossSection BuildParametricSection(LibraryProfileItem profileItem, ParametricProfileItem parametricItem, ProfileItem.ProfileItemSubTypeEnum subType)
        {
            var section = Sentinel131.Invoke();

            section.Name = EntropyPoolHolder.Get(profileItem);

            var parametricSection = section;

            // Subtype 22001 uses the shorter layout, where the raw fourth value is the second
            // builder argument. Every other subtype uses the longer layout.
            if ((int)subType == 22001)
            {
                // The as casts yield null for any entry that is not a ProfileItemParameter, and
                // that null is then passed on to SingletonHolder093.Get.
                var firstParameter = SingletonHolder049.Get(parametricItem)[0] as ProfileItemParameter;
                var secondParameter = SingletonHolder049.Get(parametricItem)[1] as ProfileItemParameter;
                var thirdParameter = SingletonHolder049.Get(parametricItem)[2] as ProfileItemParameter;
                var fourthParameter = SingletonHolder049.Get(parametricItem)[3] as ProfileItemParameter;
                var angleParameter = SingletonHolder049.Get(parametricItem)[4] as ProfileItemParameter;

                var firstValue = UnitExtensions.ToMetres(Convert.ToDouble(SingletonHolder093.Get(firstParameter)));
                var secondValue = UnitExtensions.ToMetres(Convert.ToDouble(SingletonHolder093.Get(secondParameter)));
                var thirdValue = UnitExtensions.ToMetres(Convert.ToDouble(SingletonHolder093.Get(thirdParameter)));
                var fourthValue = UnitExtensions.ToMetres(Convert.ToDouble(SingletonHolder093.Get(fourthParameter)));

                // Converts degrees to radians; for example, 90 gives 90 × π / 180 ≈ 1.5708.
                var angle = Convert.ToDouble(SingletonHolder093.Get(angleParameter)) * Math.PI / 180.0;

                // The builder receives the first, fourth, second and third values in that order,
                // not the order in which they were read.
                SingletonHolder0092.Invoke(parametricSection, firstValue, fourthValue, secondValue, thirdValue);
            }
            else
            {
                var firstParameter = SingletonHolder049.Get(parametricItem)[0] as ProfileItemParameter;
                var secondParameter = SingletonHolder049.Get(parametricItem)[1] as ProfileItemParameter;
                var thirdParameter = SingletonHolder049.Get(parametricItem)[2] as ProfileItemParameter;
                var fourthParameter = SingletonHolder049.Get(parametricItem)[3] as ProfileItemParameter;
                var fifthParameter = SingletonHolder049.Get(parametricItem)[4] as ProfileItemParameter;
                var sixthParameter = SingletonHolder049.Get(parametricItem)[5] as ProfileItemParameter;
                var angleParameter = SingletonHolder049.Get(parametricItem)[6] as ProfileItemParameter;

                var firstValue = UnitExtensions.ToMetres(Convert.ToDouble(SingletonHolder093.Get(firstParameter)));
                var secondValue = UnitExtensions.ToMetres(Convert.ToDouble(SingletonHolder093.Get(secondParameter)));
                var thirdValue = UnitExtensions.ToMetres(Convert.ToDouble(SingletonHolder093.Get(thirdParameter)));
                var fourthValue = UnitExtensions.ToMetres(Convert.ToDouble(SingletonHolder093.Get(fourthParameter)));
                var fifthValue = UnitExtensions.ToMetres(Convert.ToDouble(SingletonHolder093.Get(fifthParameter)));
                var sixthValue = UnitExtensions.ToMetres(Convert.ToDouble(SingletonHolder093.Get(sixthParameter)));

                var angle = Convert.ToDouble(SingletonHolder093.Get(angleParameter)) * Math.PI / 180.0;

                // In the longer layout, the sixth and fourth values are merged through Holder115.
                // The result takes the slot that the raw fourth value fills in the 22001 branch.
                var combinedValue = Holder115.Invoke(sixthValue, fourthValue);
                SingletonHolder0092.Invoke(parametricSection, firstValue, combinedValue, secondValue, thirdValue);
            }

            return parametricSection;
        }

        /// <summary>
        /// Reads nine positional parameters, so the list must hold at least nine entries. It
        /// fetches the list once and indexes that single reference, instead of calling
        /// SingletonHolder049.Get for every entry.
        /// </summary>
        internal static CrossSection BuildSecondaryParametricSection(LibraryProfileItem profileItem, ParametricProfileItem parametricItem, ProfileItem.ProfileItemSubTypeEnum subType)
        {
            var section = Sentinel131.Invoke();

            section.Name = EntropyPoolHolder.Get(profileItem);

            var profileParameters = SingletonHolder049.Get(parametricItem);
            var firstParameter = profileParameters[0] as ProfileItemParameter;
            var secondParameter = profileParameters[1] as ProfileItemParameter;
            var thirdParameter = profileParameters[2] as ProfileItemParameter;
            var fourthParameter = profileParameters[3] as ProfileItemParameter;
            var fifthParameter = profileParameters[4] as ProfileItemParameter;
            var sixthParameter = profileParameters[5] as ProfileItemParameter;
            var seventhParameter = profileParameters[6] as ProfileItemParameter;
            var eighthParameter = profileParameters[7] as ProfileItemParameter;
            var angleParameter = profileParameters[8] as ProfileItemParameter;

            var firstValue = UnitExtensions.ToMetres(Convert.ToDouble(SingletonHolder093.Get(firstParameter)));
            var secondValue = UnitExtensions.ToMetres(Convert.ToDouble(SingletonHolder093.Get(secondParameter)));
            var thirdValue = UnitExtensions.ToMetres(Convert.ToDouble(SingletonHolder093.Get(thirdParameter)));
            var fourthValue = UnitExtensions.ToMetres(Convert.ToDouble(SingletonHolder093.Get(fourthParameter)));
            var fifthValue = UnitExtensions.ToMetres(Convert.ToDouble(SingletonHolder093.Get(fifthParameter)));
            var sixthValue = UnitExtensions.ToMetres(Convert.ToDouble(SingletonHolder093.Get(sixthParameter)));
            var seventhValue = UnitExtensions.ToMetres(Convert.ToDouble(SingletonHolder093.Get(seventhParameter)));
            var eighthValue = UnitExtensions.ToMetres(Convert.ToDouble(SingletonHolder093.Get(eighthParameter)));

            // Applies the same degree-to-radian conversion as BuildParametricSection; for example,
            // 45 gives about 0.7854.
            var angle = Convert.ToDouble(SingletonHolder093.Get(angleParameter)) * Math.PI / 180.0;

            // Uses the same builder and argument order as the 22001 branch of
            // BuildParametricSection: first, fourth, second, third.
            SingletonHolder0092.Invoke(section, firstValue, fourthValue, secondValue, thirdValue);

            return section;
        }
    }
}
