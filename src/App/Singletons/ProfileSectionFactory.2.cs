/*
 * Builds cross-section objects from Tekla catalog profile data. Each of the three methods creates
 * a new CrossSectionParameter, copies one value taken from the library profile item onto it, reads
 * dimensions from the parametric profile's parameter list, converts each to metres and passes them
 * to a shape-specific call, then returns the object. The first method finds parameters by name.
 * The other two read them by fixed position, so the order of the catalog's parameters decides
 * which value goes where. The methods keep no shared state, and each call works only on its own
 * new object.
 */
using System;
using System.Collections;

namespace App.Singletons
{
    internal static partial class ProfileSectionFactory
    {
        /// <summary>
        /// Matches each parameter in the list against six resource names, and hands all six
        /// dimensions over in one call once the list has been read.
        /// </summary>
        internal static SyneLin.OpenModel.CrossSection.CrossSection CreateSectionFromParameters(Tekla.Structures.Catalogs.LibraryProfileItem teklaLibCS, Tekla.Structures.Catalogs.ParametricProfileItem teklaSecParams, Tekla.Structures.Catalogs.ProfileItem.ProfileItemSubTypeEnum teklaSubType)
        {
            SyneLin.OpenModel.CrossSection.CrossSectionParameter sectionParam = Sentinel131.Invoke();
            InstanceHolder483.Call(sectionParam, EntropyPoolHolder.Call(teklaLibCS));

            // Each dimension starts at zero, so a name that never appears in the list reaches the
            // final call as 0.
            double dimension2 = 0;
            double dimension3 = 0;
            double dimension4 = 0;
            double dimension5 = 0;
            double dimension6 = 0;
            double dimension1 = 0;

            // The loop drives the enumerator by hand rather than with foreach, and the finally
            // block below does the disposal that foreach would do.
            IEnumerator enumerator = Sentinel051.Call(SingletonHolder049.Call(teklaSecParams));
            try
            {
                while (SingletonHolder0812.Call(enumerator))
                {
                    // A direct cast is used here, so an element that is not a ProfileItemParameter
                    // throws instead of being skipped.
                    Tekla.Structures.Catalogs.ProfileItemParameter property = (Tekla.Structures.Catalogs.ProfileItemParameter)InstanceHolder128.Call(enumerator);
                    var propertyName = InstanceHolder0832.Call(property);

                    // Each parameter fills at most one dimension, and names that match none of the
                    // six are ignored. If a name occurs twice, the later value overwrites the
                    // earlier one. The order of the checks is not the dimension order: the second
                    // name checked fills dimension6.
                    if (Sentinel067.Invoke(propertyName, ResourceStrings.Get(7495)))
                        dimension1 = UnitExtensions.ToMetres(SingletonHolder093.Call(property));
                    else if (Sentinel067.Invoke(propertyName, ResourceStrings.Get(7530)))
                        dimension6 = UnitExtensions.ToMetres(SingletonHolder093.Call(property));
                    else if (Sentinel067.Invoke(propertyName, ResourceStrings.Get(7567)))
                        dimension2 = UnitExtensions.ToMetres(SingletonHolder093.Call(property));
                    else if (Sentinel067.Invoke(propertyName, ResourceStrings.Get(7624)))
                        dimension3 = UnitExtensions.ToMetres(SingletonHolder093.Call(property));
                    else if (Sentinel067.Invoke(propertyName, ResourceStrings.Get(7687)))
                        dimension4 = UnitExtensions.ToMetres(SingletonHolder093.Call(property));
                    else if (Sentinel067.Invoke(propertyName, ResourceStrings.Get(7744)))
                        dimension5 = UnitExtensions.ToMetres(SingletonHolder093.Call(property));
                }
            }
            finally
            {
                // The enumerator is disposed only if it implements IDisposable, and this runs even
                // when reading a parameter throws.
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null)
                    InstanceHolder52.Call(disposable);
            }

            // A zero value is set on the object before the dimensions are applied.
            SingletonHolder0132.Call(sectionParam, 0d);
            // The values go in dimension order 1 to 6, whatever order the names were matched in.
            Holder0742.Invoke(sectionParam, dimension1, dimension2, dimension3, dimension4, dimension5, dimension6);
            return sectionParam;
        }

        /// <summary>
        /// Takes the first four parameters by position, as they appear in the catalog, and derives
        /// a fifth value from the third.
        /// </summary>
        internal static SyneLin.OpenModel.CrossSection.CrossSection CreateRectangularSection(Tekla.Structures.Catalogs.LibraryProfileItem teklaLibCS, Tekla.Structures.Catalogs.ParametricProfileItem teklaSecParams, Tekla.Structures.Catalogs.ProfileItem.ProfileItemSubTypeEnum teklaSubType)
        {
            SyneLin.OpenModel.CrossSection.CrossSectionParameter sectionParam = Sentinel131.Invoke();
            InstanceHolder483.Call(sectionParam, EntropyPoolHolder.Call(teklaLibCS));

            var profileData = SingletonHolder049.Call(teklaSecParams);
            // With as, an item of the wrong type becomes null here instead of throwing.
            Tekla.Structures.Catalogs.ProfileItemParameter firstItem = InstanceHolder1453.Call(profileData, 0) as Tekla.Structures.Catalogs.ProfileItemParameter;
            Tekla.Structures.Catalogs.ProfileItemParameter secondItem = InstanceHolder1453.Call(profileData, 1) as Tekla.Structures.Catalogs.ProfileItemParameter;
            Tekla.Structures.Catalogs.ProfileItemParameter thirdItem = InstanceHolder1453.Call(profileData, 2) as Tekla.Structures.Catalogs.ProfileItemParameter;
            Tekla.Structures.Catalogs.ProfileItemParameter fourthItem = InstanceHolder1453.Call(profileData, 3) as Tekla.Structures.Catalogs.ProfileItemParameter;

            double first = UnitExtensions.ToMetres(SingletonHolder093.Call(firstItem));
            double second = UnitExtensions.ToMetres(SingletonHolder093.Call(secondItem));
            double third = UnitExtensions.ToMetres(SingletonHolder093.Call(thirdItem));
            double fourth = UnitExtensions.ToMetres(SingletonHolder093.Call(fourthItem));

            // The first two values are passed in swapped order (second, then first). The fifth
            // argument is half of the third: a third value of 0.02 m gives 0.01. A fixed 0.001 and
            // two false flags follow.
            Holder1103.Invoke(sectionParam, second, first, third, fourth, 0.5 * third, 0.001, false, false);
            return sectionParam;
        }

        /// <summary>
        /// Picks one of three shape calls from the profile subtype. The two unsymmetrical welded
        /// subtypes read a different set of positions than all other subtypes.
        /// </summary>
        internal static SyneLin.OpenModel.CrossSection.CrossSection CreateSectionByType(Tekla.Structures.Catalogs.LibraryProfileItem teklaLibCS, Tekla.Structures.Catalogs.ParametricProfileItem teklaSecParams, Tekla.Structures.Catalogs.ProfileItem.ProfileItemSubTypeEnum teklaSubType)
        {
            SyneLin.OpenModel.CrossSection.CrossSectionParameter sectionParam = Sentinel131.Invoke();
            InstanceHolder483.Call(sectionParam, EntropyPoolHolder.Call(teklaLibCS));

            // The unsymmetrical welded subtypes read positions 0, 2, 3, 4 and 5. Position 1 is not
            // read in this branch.
            if (teklaSubType == Tekla.Structures.Catalogs.ProfileItem.ProfileItemSubTypeEnum.PROFILE_I_WELDED_UNSYMMETRICAL
                || teklaSubType == Tekla.Structures.Catalogs.ProfileItem.ProfileItemSubTypeEnum.PROFILE_I_WELDED_UNSYMMETRICAL2)
            {
                // The parameter list is fetched again for each position rather than once.
                Tekla.Structures.Catalogs.ProfileItemParameter heightItem = InstanceHolder1453.Call(SingletonHolder049.Call(teklaSecParams), 0) as Tekla.Structures.Catalogs.ProfileItemParameter;
                Tekla.Structures.Catalogs.ProfileItemParameter upperThicknessItem = InstanceHolder1453.Call(SingletonHolder049.Call(teklaSecParams), 2) as Tekla.Structures.Catalogs.ProfileItemParameter;
                Tekla.Structures.Catalogs.ProfileItemParameter firstDimensionItem = InstanceHolder1453.Call(SingletonHolder049.Call(teklaSecParams), 3) as Tekla.Structures.Catalogs.ProfileItemParameter;
                Tekla.Structures.Catalogs.ProfileItemParameter lowerThicknessItem = InstanceHolder1453.Call(SingletonHolder049.Call(teklaSecParams), 4) as Tekla.Structures.Catalogs.ProfileItemParameter;
                Tekla.Structures.Catalogs.ProfileItemParameter secondDimensionItem = InstanceHolder1453.Call(SingletonHolder049.Call(teklaSecParams), 5) as Tekla.Structures.Catalogs.ProfileItemParameter;

                double height = UnitExtensions.ToMetres(SingletonHolder093.Call(heightItem));
                double upperThickness = UnitExtensions.ToMetres(SingletonHolder093.Call(upperThicknessItem));
                double firstDimension = UnitExtensions.ToMetres(SingletonHolder093.Call(firstDimensionItem));
                double lowerThickness = UnitExtensions.ToMetres(SingletonHolder093.Call(lowerThicknessItem));
                double secondDimension = UnitExtensions.ToMetres(SingletonHolder093.Call(secondDimensionItem));

                // The third argument is the height minus both thicknesses. For example, 0.5 - 0.02
                // - 0.015 gives 0.465 m. The last three arguments are fixed at 0.014.
                Holder0912.Invoke(sectionParam, firstDimension, secondDimension, height - upperThickness - lowerThickness, 0.014, 0.014, 0.014);
            }
            else
            {
                // Every other subtype reads positions 0 to 4, in the order height, width, web
                // thickness, flange thickness, radius.
                Tekla.Structures.Catalogs.ProfileItemParameter heightItem = InstanceHolder1453.Call(SingletonHolder049.Call(teklaSecParams), 0) as Tekla.Structures.Catalogs.ProfileItemParameter;
                Tekla.Structures.Catalogs.ProfileItemParameter widthItem = InstanceHolder1453.Call(SingletonHolder049.Call(teklaSecParams), 1) as Tekla.Structures.Catalogs.ProfileItemParameter;
                Tekla.Structures.Catalogs.ProfileItemParameter webThicknessItem = InstanceHolder1453.Call(SingletonHolder049.Call(teklaSecParams), 2) as Tekla.Structures.Catalogs.ProfileItemParameter;
                Tekla.Structures.Catalogs.ProfileItemParameter flangeThicknessItem = InstanceHolder1453.Call(SingletonHolder049.Call(teklaSecParams), 3) as Tekla.Structures.Catalogs.ProfileItemParameter;
                Tekla.Structures.Catalogs.ProfileItemParameter radiusItem = InstanceHolder1453.Call(SingletonHolder049.Call(teklaSecParams), 4) as Tekla.Structures.Catalogs.ProfileItemParameter;

                double height = UnitExtensions.ToMetres(SingletonHolder093.Call(heightItem));
                double width = UnitExtensions.ToMetres(SingletonHolder093.Call(widthItem));
                double webThickness = UnitExtensions.ToMetres(SingletonHolder093.Call(webThicknessItem));
                double flangeThickness = UnitExtensions.ToMetres(SingletonHolder093.Call(flangeThicknessItem));
                double radius = UnitExtensions.ToMetres(SingletonHolder093.Call(radiusItem));

                // The symmetrical welded subtypes take a shape call that uses width, clear height,
                // web thickness and flange thickness.
                if (teklaSubType == Tekla.Structures.Catalogs.ProfileItem.ProfileItemSubTypeEnum.PROFILE_I_WELDED_SYMMETRICAL
                    || teklaSubType == Tekla.Structures.Catalogs.ProfileItem.ProfileItemSubTypeEnum.PROFILE_I_WELDED_SYMMETRICAL2)
                {
                    // The second argument removes both flanges from the height. A height of 0.4
                    // with flanges of 0.02 gives 0.36 m.
                    Holder1102.Invoke(sectionParam, width, height - 2d * flangeThickness, webThickness, flangeThickness);
                }
                else
                {
                    // For rolled I-sections, the fillet radius is passed twice, with a fixed 0.001
                    // between the two radius arguments and 0 as the last value. Width follows
                    // height.
                    OcspResponseHolder.Invoke(sectionParam, height, width, webThickness, flangeThickness, radius, 0.001, radius, 0d);
                }
            }

            // Only the values set on the object differ between the branches. Each branch returns
            // the same object that was created at the start.
            return sectionParam;
        }
    }
}
