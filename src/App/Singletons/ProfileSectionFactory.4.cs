/*
 * Three converters turn a catalog parametric profile into a cross-section object, one converter
 * per subtype family. Each follows the same path. It obtains a CrossSectionParameter from
 * Sentinel131.Call and hands it to InstanceHolder483.Invoke together with a value derived from the
 * library item. It then reads the parametric item's parameters by position, passes each through
 * SingletonHolder093.Invoke and UnitExtensions.ToMetres, and feeds four results to
 * SingletonHolder0092.Call before returning that same object. The subtype argument only chooses
 * between two positional layouts: the exact code in the method's name reads a shorter list, and
 * every other value reads a longer list in which one argument comes from Holder115.Call. The
 * methods share no state with each other or across calls.
 */
using SyneLin.OpenModel.CrossSection;
using Tekla.Structures.Catalogs;

namespace App.Singletons
{
    internal static partial class ProfileSectionFactory
    {
        /// <summary>
        /// Reads positions 0 to 5 when subType is exactly 17001, and positions 0 to 7 otherwise.
        /// The positions are fixed, so reordering the catalog parameters would silently shift every
        /// value handed to SingletonHolder0092.Call.
        /// </summary>
        internal static SyneLin.OpenModel.CrossSection.CrossSection ConvertSubType17001(Tekla.Structures.Catalogs.LibraryProfileItem libraryProfileItem, Tekla.Structures.Catalogs.ParametricProfileItem parametricProfileItem, Tekla.Structures.Catalogs.ProfileItem.ProfileItemSubTypeEnum subType)
        {
            // The object obtained here is the one returned. result is only a second name for the
            // same reference, so every later call that receives result acts on this instance.
            CrossSectionParameter crossSectionParameter = Sentinel131.Call();
            // libraryProfileItem is read only here: its value goes through
            // EntropyPoolHolder.Invoke and is applied to the new object before any parametric
            // value is read.
            InstanceHolder483.Invoke(crossSectionParameter, EntropyPoolHolder.Invoke(libraryProfileItem));
            CrossSectionParameter result = crossSectionParameter;
            // The enum is compared by its integer value, so only the exact code 17001 takes this
            // branch. Any other subtype, including neighbouring codes, falls to the
            // eight-parameter layout below.
            if ((int)subType == 17001)
            {
                // Each line re-reads the parameter list from the parametric item and picks one
                // entry by zero-based position. The as cast yields null instead of throwing when
                // the entry at that position is not a ProfileItemParameter.
                ProfileItemParameter parametricProfileItemParameter = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 0) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter2 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 1) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter3 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 2) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter4 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 3) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter5 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 4) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter6 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 5) as ProfileItemParameter;
                // Each reading goes through SingletonHolder093.Invoke first and
                // UnitExtensions.ToMetres second; positions 0 to 3 are the ones forwarded in this
                // branch.
                double valueDouble = UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter));
                double valueDouble2 = UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter2));
                double valueDouble3 = UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter3));
                double valueDouble4 = UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter4));
                UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter5));
                UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter6));
                // The arguments are not in read order. With readings v0 to v3 from positions 0 to
                // 3, the call receives v0, v3, v1, v2, so position 3 travels in the second slot.
                SingletonHolder0092.Call(result, valueDouble, valueDouble4, valueDouble2, valueDouble3);
            }
            else
            {
                // The longer layout reads positions 0 through 7. Positions 0 to 2 end up in the
                // same slots as in the branch above, while position 3 is combined with position 7.
                ProfileItemParameter parametricProfileItemParameter7 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 0) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter8 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 1) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter9 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 2) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter10 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 3) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter11 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 4) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter12 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 5) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter13 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 6) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter14 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 7) as ProfileItemParameter;
                double valueDouble7 = UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter7));
                double valueDouble8 = UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter8));
                double valueDouble9 = UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter9));
                double valueDouble10 = UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter10));
                UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter11));
                UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter12));
                UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter13));
                // The second argument here is not a single reading. Holder115.Call takes the
                // converted position 7 value first and the position 3 value second, and its result
                // fills the slot that position 3 alone fills in the 17001 branch.
                double valueDouble14 = Holder115.Call(UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter14)), valueDouble10);
                // With readings v0 to v7, the call receives v0, Holder115.Call(v7, v3), v1, v2.
                SingletonHolder0092.Call(result, valueDouble7, valueDouble14, valueDouble8, valueDouble9);
            }
            // Both branches reach this single return, so the object from Sentinel131.Call comes
            // back whichever layout was read.
            return result;
        }

        /// <summary>
        /// Follows the same flow as the 17001 converter. The exact code 18001 reads positions 0 to
        /// 4, and any other subtype reads positions 0 to 6, with a different choice of forwarded
        /// positions.
        /// </summary>
        internal static SyneLin.OpenModel.CrossSection.CrossSection ConvertSubType18001(Tekla.Structures.Catalogs.LibraryProfileItem libraryProfileItem, Tekla.Structures.Catalogs.ParametricProfileItem parametricProfileItem, Tekla.Structures.Catalogs.ProfileItem.ProfileItemSubTypeEnum subType)
        {
            CrossSectionParameter crossSectionParameter = Sentinel131.Call();
            InstanceHolder483.Invoke(crossSectionParameter, EntropyPoolHolder.Invoke(libraryProfileItem));
            CrossSectionParameter result = crossSectionParameter;
            // Only the integer value 18001 selects the five-parameter layout; every other subtype
            // goes to the seven-parameter one.
            if ((int)subType == 18001)
            {
                ProfileItemParameter parametricProfileItemParameter = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 0) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter2 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 1) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter3 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 2) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter4 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 3) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter5 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 4) as ProfileItemParameter;
                double valueDouble = UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter));
                double valueDouble2 = UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter2));
                UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter3));
                double valueDouble4 = UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter4));
                double valueDouble5 = UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter5));
                // The fourth argument comes from position 4 here, not from position 2 as in the
                // 17001 converter. With readings v0 to v4, the call receives v0, v3, v1, v4.
                SingletonHolder0092.Call(result, valueDouble, valueDouble4, valueDouble2, valueDouble5);
            }
            else
            {
                // The seven-parameter layout reads positions 0 through 6, in the same
                // one-entry-per-line way as above.
                ProfileItemParameter parametricProfileItemParameter6 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 0) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter7 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 1) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter8 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 2) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter9 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 3) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter10 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 4) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter11 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 5) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter12 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 6) as ProfileItemParameter;
                double valueDouble6 = UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter6));
                double valueDouble7 = UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter7));
                UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter8));
                double valueDouble9 = UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter9));
                UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter10));
                double valueDouble11 = UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter11));
                double valueDouble12 = UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter12));
                // Holder115.Call receives position 5 first and position 3 second, whereas the
                // 17001 converter pairs position 7 with position 3.
                double a = Holder115.Call(valueDouble11, valueDouble9);
                // With readings v0 to v6, the call receives v0, a, v1, v6, where a is the combined
                // value from the line above. The last slot moves from position 4 in the shorter
                // layout to position 6 here.
                SingletonHolder0092.Call(result, valueDouble6, a, valueDouble7, valueDouble12);
            }
            // A single return for both branches hands back the instance set up at the start of the
            // method.
            return result;
        }

        /// <summary>
        /// Follows the same pattern: positions 0 to 4 for exactly 19001 and positions 0 to 6 for
        /// any other subtype. The forwarded ordering matches the 17001 converter, except for where
        /// the combined value's inputs come from.
        /// </summary>
        internal static SyneLin.OpenModel.CrossSection.CrossSection ConvertSubType19001(Tekla.Structures.Catalogs.LibraryProfileItem libraryProfileItem, Tekla.Structures.Catalogs.ParametricProfileItem parametricProfileItem, Tekla.Structures.Catalogs.ProfileItem.ProfileItemSubTypeEnum subType)
        {
            CrossSectionParameter crossSectionParameter = Sentinel131.Call();
            InstanceHolder483.Invoke(crossSectionParameter, EntropyPoolHolder.Invoke(libraryProfileItem));
            CrossSectionParameter result = crossSectionParameter;
            // The integer comparison means only the exact code 19001 reads the five-parameter
            // layout.
            if ((int)subType == 19001)
            {
                ProfileItemParameter parametricProfileItemParameter = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 0) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter2 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 1) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter3 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 2) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter4 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 3) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter5 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 4) as ProfileItemParameter;
                double valueDouble = UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter));
                double valueDouble2 = UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter2));
                double valueDouble3 = UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter3));
                double valueDouble4 = UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter4));
                // This reading is not passed through ToMetres. It is multiplied by pi over 180,
                // the standard degrees-to-radians factor, so a reading of 90 gives about 1.5708.
                _ = SingletonHolder093.Invoke(parametricProfileItemParameter5) * 3.141592653589793 / 180.0;
                // With readings v0 to v3, the call receives v0, v3, v1, v2, the same ordering as
                // the matching branch of the 17001 converter.
                SingletonHolder0092.Call(result, valueDouble, valueDouble4, valueDouble2, valueDouble3);
            }
            else
            {
                // The longer layout reads positions 0 through 6. Position 6 is scaled like
                // position 4 above rather than converted to metres.
                ProfileItemParameter parametricProfileItemParameter6 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 0) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter7 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 1) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter8 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 2) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter9 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 3) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter10 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 4) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter11 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 5) as ProfileItemParameter;
                ProfileItemParameter parametricProfileItemParameter12 = InstanceHolder1453.Invoke(SingletonHolder049.Invoke(parametricProfileItem), 6) as ProfileItemParameter;
                double valueDouble6 = UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter6));
                double valueDouble7 = UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter7));
                double valueDouble8 = UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter8));
                double valueDouble9 = UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter9));
                UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter10));
                double valueDouble11 = UnitExtensions.ToMetres(SingletonHolder093.Invoke(parametricProfileItemParameter11));
                // Position 6 gets the same degrees-to-radians scaling as position 4 in the shorter
                // branch; a reading of 45 gives about 0.7854.
                _ = SingletonHolder093.Invoke(parametricProfileItemParameter12) * 3.141592653589793 / 180.0;
                // Holder115.Call pairs position 5 with position 3, as the longer layout of the
                // 18001 converter does.
                double valueDouble13 = Holder115.Call(valueDouble11, valueDouble9);
                // The call receives v0, the combined value, v1, v2, so positions 0 to 2 sit in the
                // same slots as in the shorter layout.
                SingletonHolder0092.Call(result, valueDouble6, valueDouble13, valueDouble7, valueDouble8);
            }
            // Both branches meet here and return the object created by Sentinel131.Call.
            return result;
        }
    }
}
