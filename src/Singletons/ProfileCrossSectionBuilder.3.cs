/*
 * Turns four arc-shaped parametric catalogue profiles into SyneLin parameter cross-sections. Each
 * builder gets a CrossSectionParameter from SingletonHolder0534 and passes it, with what
 * SignalYankee yields for the library item, to InstanceHolder62. It then walks the parametric
 * item's parameter list by fixed index, reading each entry through InstanceHolder43 and
 * DoubleConverter. Three builders finish with DefaultHolder109 and one with SingletonHolder0942.
 * The builders keep no fields of their own, and each returns the very object it started with, so
 * they can be called in any order.
 */
#region Using directives

using System;
using Tekla.Structures.Catalogs;

#endregion

namespace Singletons
{
    /// <summary>
    /// Builds SyneLin cross-sections from parametric catalogue profiles. Every builder creates a
    /// fresh parameter cross-section and copies over what is taken from the library item. It then
    /// reads the dimension parameters by index and hands the chosen ones to a shape-specific
    /// filler. The subType argument is accepted by each builder but not read.
    /// </summary>
    internal static partial class ProfileCrossSectionBuilder
    {
        /// <summary>
        /// Reads ten list entries, indices 0 to 9, one more than the other three builders.
        /// Parameters 0 to 2 go straight into DefaultHolder109. Parameters 3 and 4 are first
        /// combined by AngleCalculator, and that result fills the second argument slot.
        /// </summary>
        internal static SyneLin.OpenModel.CrossSection.CrossSection BuildDoubleArcProfile(
            Tekla.Structures.Catalogs.LibraryProfileItem profileItem, ParametricProfileItem parametricProfileItem,
            ProfileItem.ProfileItemSubTypeEnum subType)
        {
            SyneLin.OpenModel.CrossSection.CrossSectionParameter crossSection =
                SingletonHolder0534.Execute();
            // This step runs before any parameter is read and acts on the same crossSection
            // instance that the filler later receives and the method returns.
            InstanceHolder62.Invoke(crossSection, SignalYankee.Invoke(profileItem));

            // Sentinel62 is called afresh for every index rather than once. The as cast gives null
            // instead of throwing when the entry at that index is not a ProfileItemParameter, and
            // that null is then passed on to InstanceHolder43.
            ProfileItemParameter parameter0 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 0) as ProfileItemParameter);
            ProfileItemParameter parameter1 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 1) as ProfileItemParameter);
            ProfileItemParameter parameter2 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 2) as ProfileItemParameter);
            ProfileItemParameter parameter3 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 3) as ProfileItemParameter);
            ProfileItemParameter parameter4 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 4) as ProfileItemParameter);
            ProfileItemParameter parameter5 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 5) as ProfileItemParameter);
            ProfileItemParameter parameter6 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 6) as ProfileItemParameter);
            ProfileItemParameter parameter7 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 7) as ProfileItemParameter);
            ProfileItemParameter parameter8 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 8) as ProfileItemParameter);
            ProfileItemParameter parameter9 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 9) as ProfileItemParameter);
            // Each value is tied to a position in the catalogue's parameter list, not to a name. A
            // profile whose parameters are ordered differently would feed the wrong dimensions
            // without any error here.
            double value0 =
                DoubleConverter.Convert(InstanceHolder43.Invoke(parameter0));
            double value1 =
                DoubleConverter.Convert(InstanceHolder43.Invoke(parameter1));
            double value2 =
                DoubleConverter.Convert(InstanceHolder43.Invoke(parameter2));
            double value3 =
                DoubleConverter.Convert(InstanceHolder43.Invoke(parameter3));
            double value4 =
                DoubleConverter.Convert(InstanceHolder43.Invoke(parameter4));
            DoubleConverter.Convert(InstanceHolder43.Invoke(parameter5));
            DoubleConverter.Convert(InstanceHolder43.Invoke(parameter6));
            DoubleConverter.Convert(InstanceHolder43.Invoke(parameter7));
            DoubleConverter.Convert(InstanceHolder43.Invoke(parameter8));
            InstanceHolder43.Invoke(parameter9);
            // AngleCalculator takes parameter 4 first and parameter 3 second, the reverse of their
            // index order. Keep this order when editing the call.
            double angle = AngleCalculator.Execute(value4, value3);
            // With parameters 0 to 2 of 200, 50 and 10, the call becomes
            // DefaultHolder109(crossSection, 200, angle, 50, 10). Parameters 1 and 2 move behind
            // the angle, so the argument order is not the index order.
            DefaultHolder109.Execute(
                crossSection, value0, angle, value1, value2);
            // The CrossSectionParameter from SingletonHolder0534 is handed back through the wider
            // CrossSection return type. The caller gets the same instance that both calls above
            // worked on.
            return crossSection;
        }

        /// <summary>
        /// Has the same shape as BuildDoubleArcProfile but reads only indices 0 to 8 and makes no
        /// AngleCalculator call. Parameter 3 is passed to DefaultHolder109 as it stands, in the
        /// slot where the other two arc builders pass a computed angle.
        /// </summary>
        internal static SyneLin.OpenModel.CrossSection.CrossSection BuildTaperedArcProfile(
            Tekla.Structures.Catalogs.LibraryProfileItem profileItem, ParametricProfileItem parametricProfileItem,
            ProfileItem.ProfileItemSubTypeEnum subType)
        {
            SyneLin.OpenModel.CrossSection.CrossSectionParameter crossSection =
                SingletonHolder0534.Execute();
            InstanceHolder62.Invoke(crossSection, SignalYankee.Invoke(profileItem));

            ProfileItemParameter parameter0 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 0) as ProfileItemParameter);
            ProfileItemParameter parameter1 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 1) as ProfileItemParameter);
            ProfileItemParameter parameter2 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 2) as ProfileItemParameter);
            ProfileItemParameter parameter3 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 3) as ProfileItemParameter);
            ProfileItemParameter parameter4 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 4) as ProfileItemParameter);
            ProfileItemParameter parameter5 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 5) as ProfileItemParameter);
            ProfileItemParameter parameter6 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 6) as ProfileItemParameter);
            ProfileItemParameter parameter7 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 7) as ProfileItemParameter);
            ProfileItemParameter parameter8 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 8) as ProfileItemParameter);
            // Only parameters 0 to 3 are kept as locals here. The angle-like value is taken
            // directly from index 3 instead of being derived from two entries.
            double value0 =
                DoubleConverter.Convert(InstanceHolder43.Invoke(parameter0));
            double value1 =
                DoubleConverter.Convert(InstanceHolder43.Invoke(parameter1));
            double value2 =
                DoubleConverter.Convert(InstanceHolder43.Invoke(parameter2));
            double value3 =
                DoubleConverter.Convert(InstanceHolder43.Invoke(parameter3));
            DoubleConverter.Convert(InstanceHolder43.Invoke(parameter4));
            DoubleConverter.Convert(InstanceHolder43.Invoke(parameter5));
            DoubleConverter.Convert(InstanceHolder43.Invoke(parameter6));
            DoubleConverter.Convert(InstanceHolder43.Invoke(parameter7));
            InstanceHolder43.Invoke(parameter8);
            // For parameters 0 to 3 of 200, 50, 10 and 30, the call becomes
            // DefaultHolder109(crossSection, 200, 30, 50, 10). Parameter 3 moves up to second
            // place, ahead of parameters 1 and 2.
            DefaultHolder109.Execute(
                crossSection, value0, value3, value1, value2);
            return crossSection;
        }

        /// <summary>
        /// Its body matches BuildDoubleArcProfile except that it stops at index 8. The values that
        /// reach DefaultHolder109 come from the same indices in the same order, so a change meant
        /// for one of these two builders probably belongs in both.
        /// </summary>
        internal static SyneLin.OpenModel.CrossSection.CrossSection BuildSlottedArcProfile(
            Tekla.Structures.Catalogs.LibraryProfileItem profileItem, ParametricProfileItem parametricProfileItem,
            ProfileItem.ProfileItemSubTypeEnum subType)
        {
            SyneLin.OpenModel.CrossSection.CrossSectionParameter crossSection =
                SingletonHolder0534.Execute();
            InstanceHolder62.Invoke(crossSection, SignalYankee.Invoke(profileItem));

            ProfileItemParameter parameter0 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 0) as ProfileItemParameter);
            ProfileItemParameter parameter1 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 1) as ProfileItemParameter);
            ProfileItemParameter parameter2 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 2) as ProfileItemParameter);
            ProfileItemParameter parameter3 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 3) as ProfileItemParameter);
            ProfileItemParameter parameter4 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 4) as ProfileItemParameter);
            ProfileItemParameter parameter5 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 5) as ProfileItemParameter);
            ProfileItemParameter parameter6 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 6) as ProfileItemParameter);
            ProfileItemParameter parameter7 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 7) as ProfileItemParameter);
            ProfileItemParameter parameter8 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 8) as ProfileItemParameter);
            // As in BuildDoubleArcProfile, parameters 0 to 4 are kept. Index 4 is needed only as
            // the first AngleCalculator argument below.
            double value0 =
                DoubleConverter.Convert(InstanceHolder43.Invoke(parameter0));
            double value1 =
                DoubleConverter.Convert(InstanceHolder43.Invoke(parameter1));
            double value2 =
                DoubleConverter.Convert(InstanceHolder43.Invoke(parameter2));
            double value3 =
                DoubleConverter.Convert(InstanceHolder43.Invoke(parameter3));
            double value4 =
                DoubleConverter.Convert(InstanceHolder43.Invoke(parameter4));
            DoubleConverter.Convert(InstanceHolder43.Invoke(parameter5));
            DoubleConverter.Convert(InstanceHolder43.Invoke(parameter6));
            DoubleConverter.Convert(InstanceHolder43.Invoke(parameter7));
            InstanceHolder43.Invoke(parameter8);
            // Parameter 4 again comes before parameter 3. With parameters 3 and 4 of 30 and 5,
            // AngleCalculator.Execute receives (5, 30).
            double angle = AngleCalculator.Execute(value4, value3);
            // The cross-section, parameter 0, the angle, parameter 1 and parameter 2 are passed in
            // the same order as in BuildDoubleArcProfile.
            DefaultHolder109.Execute(crossSection,
                value0, angle, value1, value2);
            return crossSection;
        }

        /// <summary>
        /// Reads the same nine indices as BuildTaperedArcProfile but finishes with
        /// SingletonHolder0942 instead of DefaultHolder109. That call uses a different argument
        /// order and two extra fixed arguments that no catalogue value feeds.
        /// </summary>
        internal static SyneLin.OpenModel.CrossSection.CrossSection BuildToleranceArcProfile(
            Tekla.Structures.Catalogs.LibraryProfileItem profileItem, ParametricProfileItem parametricProfileItem,
            ProfileItem.ProfileItemSubTypeEnum subType)
        {
            SyneLin.OpenModel.CrossSection.CrossSectionParameter crossSection =
                SingletonHolder0534.Execute();
            InstanceHolder62.Invoke(crossSection, SignalYankee.Invoke(profileItem));

            ProfileItemParameter parameter0 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 0) as ProfileItemParameter);
            ProfileItemParameter parameter1 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 1) as ProfileItemParameter);
            ProfileItemParameter parameter2 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 2) as ProfileItemParameter);
            ProfileItemParameter parameter3 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 3) as ProfileItemParameter);
            ProfileItemParameter parameter4 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 4) as ProfileItemParameter);
            ProfileItemParameter parameter5 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 5) as ProfileItemParameter);
            ProfileItemParameter parameter6 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 6) as ProfileItemParameter);
            ProfileItemParameter parameter7 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 7) as ProfileItemParameter);
            ProfileItemParameter parameter8 =
                (SentinelAlpha.Invoke(Sentinel62.Invoke(parametricProfileItem), 8) as ProfileItemParameter);
            // Parameters 0 to 3 are kept exactly as in the tapered builder. Only where they are
            // placed in the final call differs.
            double value0 =
                DoubleConverter.Convert(InstanceHolder43.Invoke(parameter0));
            double value1 =
                DoubleConverter.Convert(InstanceHolder43.Invoke(parameter1));
            double value2 =
                DoubleConverter.Convert(InstanceHolder43.Invoke(parameter2));
            double value3 =
                DoubleConverter.Convert(InstanceHolder43.Invoke(parameter3));
            DoubleConverter.Convert(InstanceHolder43.Invoke(parameter4));
            DoubleConverter.Convert(InstanceHolder43.Invoke(parameter5));
            DoubleConverter.Convert(InstanceHolder43.Invoke(parameter6));
            DoubleConverter.Convert(InstanceHolder43.Invoke(parameter7));
            InstanceHolder43.Invoke(parameter8);
            // For parameters 0 to 3 of 200, 50, 10 and 30, the call is
            // SingletonHolder0942(crossSection, 30, 200, 50, 0.001, 10, false). Parameter 3 leads
            // and parameter 2 comes after the fixed 0.001. The closing false is also fixed, so
            // these two slots are the same for every catalogue profile.
            SingletonHolder0942.Execute(crossSection,
                value3, value0, value1, 0.001, value2, false);
            // Like the other builders, it returns the instance obtained at the start, now carrying
            // whatever InstanceHolder62 and SingletonHolder0942 did to it.
            return crossSection;
        }
    }
}
