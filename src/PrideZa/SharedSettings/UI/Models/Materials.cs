/*
 * Holds three localized captions read from the translation resources into static readonly fields;
 * their values are fixed when the class is first initialized, and the instance constructor adds
 * nothing.
 */
namespace PrideZa.SharedSettings.UI.Models
{
    public class Materials
    {
        public Materials()
        {
        }

        public static readonly string All = PrideZa.Translation.Resources.AppearanceRibbonGroup_structure;
        public static readonly string Steel = PrideZa.Translation.Resources.CheckMemberSetupControl_steelGroup_Header;
        public static readonly string Concrete = PrideZa.Translation.Resources.CheckMemberSetupControl_concreteGroup_Header;
    }
}
