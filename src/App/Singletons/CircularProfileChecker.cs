/*
 * Checks whether a Tekla part's profile is of the catalogue type held in CircularProfileType. It
 * looks in the library profiles first and falls back to parametric profiles, then can flag the
 * matching BIM member as having a curved axis.
 */
using PrideZa.TeklaStructuresPlugin.BimApi;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Model;

namespace App.Singletons
{
    static class CircularProfileChecker
    {
        private const ProfileItem.ProfileItemTypeEnum CircularProfileType = (ProfileItem.ProfileItemTypeEnum)2;
        private const ProfileItem.ProfileItemTypeEnum UnresolvedProfileType = (ProfileItem.ProfileItemTypeEnum)0;

        public static void MarkCircularMember(Part tPart, Member1D member1D)
        {
            if (IsCircularProfile(tPart))
            {
                // Only sets the flag; a non-matching profile leaves AxisCurved unchanged.
                member1D.AxisCurved = true;
            }
        }

        public static bool IsCircularProfile(Part tPart)
        {
            string profilePart = tPart.Profile.ProfileString;
            LibraryProfileItem p = new LibraryProfileItem();
            p.Select(profilePart);
            if (p.ProfileItemType == CircularProfileType)
            {
                return true;
            }
            else if (p.ProfileItemType == UnresolvedProfileType)
            {
                ParametricProfileItem pp = new ParametricProfileItem();
                if (pp.Select(profilePart))
                {
                    if (pp.ProfileItemType == CircularProfileType)
                    {
                        return true;
                    }
                }
            }
            return false;

        }
    }
}
