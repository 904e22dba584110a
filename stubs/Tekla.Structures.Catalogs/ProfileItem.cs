// Stands in for the Tekla Structures API's profile catalog items (host program's API, not rebuilt):
// library profiles by name and parametric profiles (a prefix with dimensions), each with its
// parameters. The profile catalog is a plain list a test fills (ProfileCatalog.Profiles); Select
// reads a profile from it by name.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Tekla.Structures.Catalogs
{
    public abstract class ProfileItem
    {
        public enum ProfileItemTypeEnum
        {
            PROFILE_UNKNOWN,
            PROFILE_I,
            PROFILE_L,
            PROFILE_Z,
            PROFILE_U,
            PROFILE_PL,
            PROFILE_D,
            PROFILE_PD,
            PROFILE_P,
            PROFILE_C,
            PROFILE_T,
            PROFILE_HK,
            PROFILE_CU,
            PROFILE_CW,
            PROFILE_BF,
            PROFILE_SPD,
            PROFILE_EB,
            PROFILE_ED,
            PROFILE_EE,
            PROFILE_EF,
            PROFILE_EP,
            PROFILE_EPD,
            PROFILE_EPL,
            PROFILE_ET,
            PROFILE_EV,
            PROFILE_EW,
            PROFILE_EZ,
            PROFILE_USER_DEFINED,
        }

        public enum ProfileItemSubTypeEnum
        {
            PROFILE,
            HSECTION,
            UPROFILE,
            PROFILE_BAR,
            PROFILE_I_HOT_ROLLED,
            PROFILE_I_WELDED_SYMMETRICAL,
            PROFILE_I_WELDED_SYMMETRICAL2,
            PROFILE_I_WELDED_UNSYMMETRICAL,
            PROFILE_I_WELDED_UNSYMMETRICAL2,
            PROFILE_L_UNEQUAL_LEGS,
            PROFILE_P_SQUARE,
            PROFILE_P_RECTANGULAR,
            PROFILE_HK_SYMMETRICAL,
            PROFILE_HK_UNSYMMETRICAL,
            PROFILE_CU_SYMMETRICAL,
            PROFILE_CW_SYMMETRICAL,
        }

        public string ProfileName { get; set; } = string.Empty;

        public ProfileItemTypeEnum ProfileItemType { get; set; }

        public ProfileItemSubTypeEnum ProfileItemSubType { get; set; }

        /// <summary>The profile's parameters (ProfileItemParameter), in the catalog's order.</summary>
        public ArrayList aProfileItemParameters { get; set; } = new ArrayList();

        /// <summary>Reads the profile of that name from the catalog into this item.</summary>
        public bool Select(string name)
        {
            ProfileItem found = ProfileCatalog.Find(name, GetType());
            if (found == null)
            {
                return false;
            }

            ProfileName = found.ProfileName;
            ProfileItemType = found.ProfileItemType;
            ProfileItemSubType = found.ProfileItemSubType;
            aProfileItemParameters = new ArrayList(found.aProfileItemParameters.Cast<ProfileItemParameter>().Select(p => p.Clone()).ToList());
            return true;
        }
    }

    /// <summary>A profile of the library, given by its full name (e.g. "HEA300").</summary>
    public class LibraryProfileItem : ProfileItem
    {
        /// <summary>The outline of the profile (a test fills it with the catalog's points).</summary>
        public Sections.CrossSection CrossSection { get; set; }

        /// <summary>The outline at a position along the member; a prismatic profile has one.</summary>
        public Sections.CrossSection GetCrossSection(double position)
        {
            if (CrossSection == null && !string.IsNullOrEmpty(ProfileName))
            {
                CrossSection = (ProfileCatalog.Find(ProfileName, typeof(LibraryProfileItem)) as LibraryProfileItem)?.CrossSection;
            }

            return CrossSection;
        }
    }

    /// <summary>A parametric profile, given by a prefix and its dimensions (e.g. "PL20*200").
    /// The callers here read its parameters under several names; all are the one list.</summary>
    public class ParametricProfileItem : ProfileItem
    {
        public string ProfilePrefix { get; set; } = string.Empty;

        public ParameterCollection Parameters => new ParameterCollection(aProfileItemParameters);

        public ArrayList ParameterList => aProfileItemParameters;

        public ArrayList ParameterValues => aProfileItemParameters;

        public ArrayList GetParameters() => aProfileItemParameters;
    }

    /// <summary>The parameters of a profile, read by index.</summary>
    public class ParameterCollection : ArrayList
    {
        public ParameterCollection(ICollection parameters)
            : base(parameters)
        {
        }

        public object GetItem(int index) => index >= 0 && index < Count ? this[index] : null;
    }

    public class CrossSectionPoint : Tekla.Structures.Geometry3d.Point
    {
        public CrossSectionPoint()
        {
        }

        public CrossSectionPoint(double x, double y)
            : base(x, y, 0.0)
        {
        }
    }

    /// <summary>One dimension of a profile.</summary>
    public class ProfileItemParameter
    {
        public string Property { get; set; } = string.Empty;

        public string Symbol { get; set; } = string.Empty;

        public double Value { get; set; }

        public ProfileItemParameter Clone() => (ProfileItemParameter)MemberwiseClone();
    }

    /// <summary>The program's profile catalog: a test fills it.</summary>
    public static class ProfileCatalog
    {
        public static List<ProfileItem> Profiles { get; } = new List<ProfileItem>();

        internal static ProfileItem Find(string name, System.Type kind)
        {
            return Profiles.FirstOrDefault(p => kind.IsInstanceOfType(p) && p.ProfileName == name);
        }
    }
}

namespace Tekla.Structures.Catalogs.Sections
{
    // The callers here that import Tekla.Structures.Catalogs also import an OpenModel namespace
    // with a type of this name, so it stands in its own namespace to keep their name unambiguous.
    /// <summary>The outline of a profile: its points in the profile's plane.</summary>
    public class CrossSection : IEnumerable<CrossSectionPoint>
    {
        public List<CrossSectionPoint> Points { get; } = new List<CrossSectionPoint>();

        public List<CrossSectionPoint> ToList() => Points.ToList();

        public IEnumerator<CrossSectionPoint> GetEnumerator() => Points.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
