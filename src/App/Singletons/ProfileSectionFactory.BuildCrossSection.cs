/*
 * Builds a SyneLin cross-section object from a Tekla catalog profile. It reads the parametric
 * item's dimension parameters by fixed position, converts each one with UnitExtensions.ToMetres,
 * and passes the derived values to a shape-specific call. Both methods start the same way: they
 * create a CrossSectionParameter, pass it to InstanceHolder483 together with a value taken from
 * libraryItem, and then branch on the numeric value of subType. BuildCrossSection accepts exactly
 * two subtype values and throws for any other. BuildCrossSectionWithTolerance never rejects a
 * subtype: every value other than 15001 takes its second path.
 */
using Tekla.Structures.Catalogs;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;

namespace App.Singletons
{
    internal static partial class ProfileSectionFactory
    {
        /// <summary>
        /// Returns the CrossSectionParameter built here through the CrossSection return type. Only
        /// subtype values 11002 and 11001 produce a result. Both branches read parameters by
        /// position, so the catalog item's parameter order must match the indices used below.
        /// </summary>
        internal static SyneLin.OpenModel.CrossSection.CrossSection BuildCrossSection(Tekla.Structures.Catalogs.LibraryProfileItem libraryItem, Tekla.Structures.Catalogs.ParametricProfileItem parametricItem, Tekla.Structures.Catalogs.ProfileItem.ProfileItemSubTypeEnum subType)
        {
            // The section object is created and set up from libraryItem before subType is checked.
            // An unsupported subtype therefore still runs this setup before the exception is
            // thrown.
            SyneLin.OpenModel.CrossSection.CrossSectionParameter created = Sentinel131.c949c1f9717b25ab294829b24496140f0();

            // Both the new section and the result of EntropyPoolHolder on libraryItem go to
            // InstanceHolder483. That call happens before any dimension is applied.
            InstanceHolder483.c4b4a9b57e2cf43911d0d352e2916ab93(created, EntropyPoolHolder.c4b4a9b57e2cf43911d0d352e2916ab93(libraryItem));
            SyneLin.OpenModel.CrossSection.CrossSectionParameter section = created;
            // These locals are assigned only in the 11002 branch. The 11001 branch declares its
            // own narrower set, and the else branch throws before using any of them.
            Tekla.Structures.Catalogs.ProfileItemParameter heightParameter;
            Tekla.Structures.Catalogs.ProfileItemParameter webThicknessParameter;
            Tekla.Structures.Catalogs.ProfileItemParameter topFlangeThicknessParameter;
            Tekla.Structures.Catalogs.ProfileItemParameter topFlangeWidthParameter;
            Tekla.Structures.Catalogs.ProfileItemParameter bottomFlangeThicknessParameter;
            Tekla.Structures.Catalogs.ProfileItemParameter bottomFlangeWidthParameter;
            double height;
            double webThickness;
            double topFlangeThickness;
            double topFlangeWidth;
            double bottomFlangeThickness;
            double bottomFlangeWidth;
            double edgeDistance;

            // The raw integer value of the enum is compared. A new subtype needs its own branch,
            // otherwise it reaches the throw below.
            if ((int)subType == 11002)
            {
                // Indices 0 through 6 are read in order. Each lookup is cast with as, so an entry
                // that is not a ProfileItemParameter becomes null here instead of throwing at the
                // cast.
                heightParameter = InstanceHolder1453.c4b4a9b57e2cf43911d0d352e2916ab93(SingletonHolder049.c4b4a9b57e2cf43911d0d352e2916ab93(parametricItem), 0) as Tekla.Structures.Catalogs.ProfileItemParameter;
                webThicknessParameter = InstanceHolder1453.c4b4a9b57e2cf43911d0d352e2916ab93(SingletonHolder049.c4b4a9b57e2cf43911d0d352e2916ab93(parametricItem), 1) as Tekla.Structures.Catalogs.ProfileItemParameter;
                topFlangeThicknessParameter = InstanceHolder1453.c4b4a9b57e2cf43911d0d352e2916ab93(SingletonHolder049.c4b4a9b57e2cf43911d0d352e2916ab93(parametricItem), 2) as Tekla.Structures.Catalogs.ProfileItemParameter;
                topFlangeWidthParameter = InstanceHolder1453.c4b4a9b57e2cf43911d0d352e2916ab93(SingletonHolder049.c4b4a9b57e2cf43911d0d352e2916ab93(parametricItem), 3) as Tekla.Structures.Catalogs.ProfileItemParameter;
                bottomFlangeThicknessParameter = InstanceHolder1453.c4b4a9b57e2cf43911d0d352e2916ab93(SingletonHolder049.c4b4a9b57e2cf43911d0d352e2916ab93(parametricItem), 4) as Tekla.Structures.Catalogs.ProfileItemParameter;
                bottomFlangeWidthParameter = InstanceHolder1453.c4b4a9b57e2cf43911d0d352e2916ab93(SingletonHolder049.c4b4a9b57e2cf43911d0d352e2916ab93(parametricItem), 5) as Tekla.Structures.Catalogs.ProfileItemParameter;
                Tekla.Structures.Catalogs.ProfileItemParameter edgeDistanceParameter = InstanceHolder1453.c4b4a9b57e2cf43911d0d352e2916ab93(SingletonHolder049.c4b4a9b57e2cf43911d0d352e2916ab93(parametricItem), 6) as Tekla.Structures.Catalogs.ProfileItemParameter;
                // All seven values pass through the same SingletonHolder093 call and
                // UnitExtensions.ToMetres before any arithmetic, so the differences below combine
                // values in one unit.
                height = UnitExtensions.ToMetres(SingletonHolder093.c4b4a9b57e2cf43911d0d352e2916ab93(heightParameter));
                webThickness = UnitExtensions.ToMetres(SingletonHolder093.c4b4a9b57e2cf43911d0d352e2916ab93(webThicknessParameter));
                topFlangeThickness = UnitExtensions.ToMetres(SingletonHolder093.c4b4a9b57e2cf43911d0d352e2916ab93(topFlangeThicknessParameter));
                topFlangeWidth = UnitExtensions.ToMetres(SingletonHolder093.c4b4a9b57e2cf43911d0d352e2916ab93(topFlangeWidthParameter));
                bottomFlangeThickness = UnitExtensions.ToMetres(SingletonHolder093.c4b4a9b57e2cf43911d0d352e2916ab93(bottomFlangeThicknessParameter));
                bottomFlangeWidth = UnitExtensions.ToMetres(SingletonHolder093.c4b4a9b57e2cf43911d0d352e2916ab93(bottomFlangeWidthParameter));
                edgeDistance = UnitExtensions.ToMetres(SingletonHolder093.c4b4a9b57e2cf43911d0d352e2916ab93(edgeDistanceParameter));
                // Two arguments are derived rather than read. The first is height minus both
                // flange thicknesses: with height 0.5, top 0.02 and bottom 0.02 it gives 0.46. The
                // second is the bottom flange width less twice the sum of edgeDistance and
                // webThickness: with width 0.3, edge 0.02 and web 0.01 it gives 0.3 - 2 × 0.03 =
                // 0.24. Neither result is checked for being negative.
                FiberHolder.c949c1f9717b25ab294829b24496140f0(section, topFlangeWidth, bottomFlangeWidth, height - (topFlangeThickness + bottomFlangeThickness), bottomFlangeWidth - 2d * (edgeDistance + webThickness), webThickness, topFlangeThickness, bottomFlangeThickness);
            }
            else if ((int)subType == 11001)
            {
                // This branch reads only five positions, 0 to 4, and has no separate top and
                // bottom values. One flange width and one flange wall thickness serve both sides.
                Tekla.Structures.Catalogs.ProfileItemParameter sectionDepthParameter = InstanceHolder1453.c4b4a9b57e2cf43911d0d352e2916ab93(SingletonHolder049.c4b4a9b57e2cf43911d0d352e2916ab93(parametricItem), 0) as Tekla.Structures.Catalogs.ProfileItemParameter;
                Tekla.Structures.Catalogs.ProfileItemParameter webWallThicknessParameter = InstanceHolder1453.c4b4a9b57e2cf43911d0d352e2916ab93(SingletonHolder049.c4b4a9b57e2cf43911d0d352e2916ab93(parametricItem), 1) as Tekla.Structures.Catalogs.ProfileItemParameter;
                Tekla.Structures.Catalogs.ProfileItemParameter flangeWallThicknessParameter = InstanceHolder1453.c4b4a9b57e2cf43911d0d352e2916ab93(SingletonHolder049.c4b4a9b57e2cf43911d0d352e2916ab93(parametricItem), 2) as Tekla.Structures.Catalogs.ProfileItemParameter;
                Tekla.Structures.Catalogs.ProfileItemParameter flangeWidthParameter = InstanceHolder1453.c4b4a9b57e2cf43911d0d352e2916ab93(SingletonHolder049.c4b4a9b57e2cf43911d0d352e2916ab93(parametricItem), 3) as Tekla.Structures.Catalogs.ProfileItemParameter;
                Tekla.Structures.Catalogs.ProfileItemParameter edgeOffsetParameter = InstanceHolder1453.c4b4a9b57e2cf43911d0d352e2916ab93(SingletonHolder049.c4b4a9b57e2cf43911d0d352e2916ab93(parametricItem), 4) as Tekla.Structures.Catalogs.ProfileItemParameter;
                // The reads are converted in a different order than they are fetched, but each
                // value keeps the parameter it came from, so the order has no effect.
                double sectionDepth = UnitExtensions.ToMetres(SingletonHolder093.c4b4a9b57e2cf43911d0d352e2916ab93(sectionDepthParameter));
                double flangeWidth = UnitExtensions.ToMetres(SingletonHolder093.c4b4a9b57e2cf43911d0d352e2916ab93(flangeWidthParameter));
                double webWallThickness = UnitExtensions.ToMetres(SingletonHolder093.c4b4a9b57e2cf43911d0d352e2916ab93(webWallThicknessParameter));
                double flangeWallThickness = UnitExtensions.ToMetres(SingletonHolder093.c4b4a9b57e2cf43911d0d352e2916ab93(flangeWallThicknessParameter));
                double edgeOffset = UnitExtensions.ToMetres(SingletonHolder093.c4b4a9b57e2cf43911d0d352e2916ab93(edgeOffsetParameter));
                // The call matches the 11002 branch with symmetric values. flangeWidth is passed
                // twice and flangeWallThickness three times. Example: depth 0.4, wall 0.015, width
                // 0.25, edge 0.01 and web 0.008 give 0.4 - 0.03 = 0.37 and 0.25 - 2 × 0.018 =
                // 0.214.
                FiberHolder.c949c1f9717b25ab294829b24496140f0(section, flangeWidth, flangeWidth, sectionDepth - (flangeWallThickness + flangeWallThickness), flangeWidth - 2d * (edgeOffset + webWallThickness), webWallThickness, flangeWallThickness, flangeWallThickness);
            }
            else
            {
                // Builds the message from resource string 7807, a value taken from parametricItem
                // and the enum's name, so the failure names both the profile and the rejected
                // subtype.
                throw SelfHolder027.c949c1f9717b25ab294829b24496140f0(InstanceHolder1094.c949c1f9717b25ab294829b24496140f0(ResourceStrings.c1e8a1deb8085032983d832a564241871(7807), InstanceHolder1265.c4b4a9b57e2cf43911d0d352e2916ab93(parametricItem), subType.ToString()));
            }
            // Returned only from the two accepted branches, after the shape call has been applied
            // to section.
            return section;
        }

        /// <summary>
        /// Uses the same setup as BuildCrossSection but branches only on 15001. The literal 0.001
        /// is passed unchanged to both shape calls.
        /// </summary>
        internal static SyneLin.OpenModel.CrossSection.CrossSection BuildCrossSectionWithTolerance(Tekla.Structures.Catalogs.LibraryProfileItem libraryItem, Tekla.Structures.Catalogs.ParametricProfileItem parametricItem, Tekla.Structures.Catalogs.ProfileItem.ProfileItemSubTypeEnum subType)
        {
            // The section is created and configured from libraryItem exactly as in
            // BuildCrossSection, ahead of the branch.
            SyneLin.OpenModel.CrossSection.CrossSectionParameter created = Sentinel131.c949c1f9717b25ab294829b24496140f0();

            InstanceHolder483.c4b4a9b57e2cf43911d0d352e2916ab93(created, EntropyPoolHolder.c4b4a9b57e2cf43911d0d352e2916ab93(libraryItem));
            SyneLin.OpenModel.CrossSection.CrossSectionParameter section = created;

            // Any subtype other than 15001, including values this method was never written for,
            // falls into the else branch and reads positions 0, 1, 3 and 5.
            if ((int)subType == 15001)
            {
                // Positions 0 to 3 are read. Each is cast with as, so an absent or mismatched
                // entry becomes null.
                Tekla.Structures.Catalogs.ProfileItemParameter firstParameter = InstanceHolder1453.c4b4a9b57e2cf43911d0d352e2916ab93(SingletonHolder049.c4b4a9b57e2cf43911d0d352e2916ab93(parametricItem), 0) as Tekla.Structures.Catalogs.ProfileItemParameter;
                Tekla.Structures.Catalogs.ProfileItemParameter secondParameter = InstanceHolder1453.c4b4a9b57e2cf43911d0d352e2916ab93(SingletonHolder049.c4b4a9b57e2cf43911d0d352e2916ab93(parametricItem), 1) as Tekla.Structures.Catalogs.ProfileItemParameter;
                Tekla.Structures.Catalogs.ProfileItemParameter thirdParameter = InstanceHolder1453.c4b4a9b57e2cf43911d0d352e2916ab93(SingletonHolder049.c4b4a9b57e2cf43911d0d352e2916ab93(parametricItem), 2) as Tekla.Structures.Catalogs.ProfileItemParameter;
                Tekla.Structures.Catalogs.ProfileItemParameter fourthParameter = InstanceHolder1453.c4b4a9b57e2cf43911d0d352e2916ab93(SingletonHolder049.c4b4a9b57e2cf43911d0d352e2916ab93(parametricItem), 3) as Tekla.Structures.Catalogs.ProfileItemParameter;
                double first = UnitExtensions.ToMetres(SingletonHolder093.c4b4a9b57e2cf43911d0d352e2916ab93(firstParameter));
                double second = UnitExtensions.ToMetres(SingletonHolder093.c4b4a9b57e2cf43911d0d352e2916ab93(secondParameter));
                double third = UnitExtensions.ToMetres(SingletonHolder093.c4b4a9b57e2cf43911d0d352e2916ab93(thirdParameter));
                double fourth = UnitExtensions.ToMetres(SingletonHolder093.c4b4a9b57e2cf43911d0d352e2916ab93(fourthParameter));
                // The argument order differs from the read order: the fourth value comes first,
                // then the first and second, the constant 0.001, the third, and false.
                Holder138.c949c1f9717b25ab294829b24496140f0(section, fourth, first, second, 0.001, third, false);
            }
            else
            {
                // This branch skips positions 2 and 4. It needs at least six parameters, because
                // it reads index 5.
                Tekla.Structures.Catalogs.ProfileItemParameter firstParameter = InstanceHolder1453.c4b4a9b57e2cf43911d0d352e2916ab93(SingletonHolder049.c4b4a9b57e2cf43911d0d352e2916ab93(parametricItem), 0) as Tekla.Structures.Catalogs.ProfileItemParameter;
                Tekla.Structures.Catalogs.ProfileItemParameter secondParameter = InstanceHolder1453.c4b4a9b57e2cf43911d0d352e2916ab93(SingletonHolder049.c4b4a9b57e2cf43911d0d352e2916ab93(parametricItem), 1) as Tekla.Structures.Catalogs.ProfileItemParameter;
                Tekla.Structures.Catalogs.ProfileItemParameter fourthParameter = InstanceHolder1453.c4b4a9b57e2cf43911d0d352e2916ab93(SingletonHolder049.c4b4a9b57e2cf43911d0d352e2916ab93(parametricItem), 3) as Tekla.Structures.Catalogs.ProfileItemParameter;
                Tekla.Structures.Catalogs.ProfileItemParameter sixthParameter = InstanceHolder1453.c4b4a9b57e2cf43911d0d352e2916ab93(SingletonHolder049.c4b4a9b57e2cf43911d0d352e2916ab93(parametricItem), 5) as Tekla.Structures.Catalogs.ProfileItemParameter;
                double first = UnitExtensions.ToMetres(SingletonHolder093.c4b4a9b57e2cf43911d0d352e2916ab93(firstParameter));
                double second = UnitExtensions.ToMetres(SingletonHolder093.c4b4a9b57e2cf43911d0d352e2916ab93(secondParameter));
                double fourth = UnitExtensions.ToMetres(SingletonHolder093.c4b4a9b57e2cf43911d0d352e2916ab93(fourthParameter));
                // Combines the converted sixth value with fourth through Holder115, and passes
                // only that result on. Fourth is not passed separately.
                double combinedDimension = Holder115.c949c1f9717b25ab294829b24496140f0(UnitExtensions.ToMetres(SingletonHolder093.c4b4a9b57e2cf43911d0d352e2916ab93(sixthParameter)), fourth);
                // Passes one fewer dimension than the 15001 call, with the same constant 0.001 and
                // false in matching places.
                InstanceHolder2.c949c1f9717b25ab294829b24496140f0(section, combinedDimension, first, second, 0.001, false);
            }
            // Both branches fill the same section object, so this return covers every subtype.
            return section;
        }
    }
}
