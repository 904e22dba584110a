/*
 * Turns Tekla parametric catalog profiles into LORDEREL cross-sections for flanged box shapes and
 * solid shapes. Both builders create a CrossSectionParameter and give it the next id from the
 * shared componentCounter. They attach the material by reference, take the name from the library
 * profile, then pick a geometry by profile subtype. Catalog parameters are read by position,
 * scaled by 0.001 and passed to a profile creator. The overall width and height are written back
 * through the ref arguments for the caller.
 */
using System;
using System.Collections;
using System.Linq;

using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;

using OM = SyneLin.OpenModel;

using Tekla.Structures.Catalogs;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
    /// <summary>
    /// Tekla conversion to LORDEREL.
    /// </summary>
    public partial class TeklaToLORDEREL
    {
        /// <summary>
        /// Subtype codes matched by the switches below; they must be constants because they are
        /// used as case labels, so the integers are cast to the enum here.
        /// </summary>
        private const ProfileItem.ProfileItemSubTypeEnum BoxProfileSubType = (ProfileItem.ProfileItemSubTypeEnum)11001;
        private const ProfileItem.ProfileItemSubTypeEnum UnsymmetricBoxProfileSubType = (ProfileItem.ProfileItemSubTypeEnum)11002;
        private const ProfileItem.ProfileItemSubTypeEnum SolidProfileSubType = (ProfileItem.ProfileItemSubTypeEnum)15001;

        #region Cross-section
        /// <summary>
        /// Returns CrossSection.
        /// </summary>
        private CrossSection BuildFlangedSection(LibraryProfileItem libraryProfileItem, Hashtable ht, Material material, ParametricProfileItem PPI, ProfileItem.ProfileItemSubTypeEnum pisTypeEnum, ref double width, ref double height)
        {
            CrossSectionParameter csParameter = ModelFactory.CreateCrossSectionParameter();

            // Post-increment: this section takes the current counter value, and the counter still
            // advances if the switch later throws.
            csParameter.Id = componentCounter++;
            csParameter.Material = new OM.ReferenceElement(material);
            csParameter.Name = libraryProfileItem.ProfileName;

            // The same object is shaped by the profile creators and returned under its base type.
            CrossSection cs = csParameter;

            switch (pisTypeEnum)
            {
                case UnsymmetricBoxProfileSubType:
                    {
                        // Parameters are read strictly by position: fewer than seven entries
                        // throws, and an entry that is not a ProfileItemParameter becomes null and
                        // fails on Value.
                        var D1 = PPI.aProfileItemParameters[0] as ProfileItemParameter;
                        var D2 = PPI.aProfileItemParameters[1] as ProfileItemParameter;
                        var D3 = PPI.aProfileItemParameters[2] as ProfileItemParameter;
                        var D4 = PPI.aProfileItemParameters[3] as ProfileItemParameter;
                        var D5 = PPI.aProfileItemParameters[4] as ProfileItemParameter;
                        var D6 = PPI.aProfileItemParameters[5] as ProfileItemParameter;
                        var D7 = PPI.aProfileItemParameters[6] as ProfileItemParameter;

                        height = D1.Value * 0.001;
                        double t_w = D2.Value * 0.001;
                        double t_ft = D3.Value * 0.001;
                        double width_topFlange = D4.Value * 0.001;
                        double t_fb = D5.Value * 0.001;
                        double width_bottomFlange = D6.Value * 0.001;
                        double offset = D7.Value * 0.001;
                        // The reported width is the wider of the two flanges, e.g. 0.25 and 0.3
                        // give 0.3.
                        width = Math.Max(width_topFlange, width_bottomFlange);

                        // The third argument is the height left after removing both flange
                        // thicknesses. The fourth is the bottom width less offset and web on both
                        // sides. E.g. height 0.5 with flanges 0.02 and 0.025 gives 0.455, and
                        // bottom width 0.3 with offset 0.05 and web 0.01 gives 0.18.
                        RectangleProfileCreator.Create(cs, width_topFlange,
                                                           width_bottomFlange,
                                                           height - (t_ft + t_fb),
                                                           width_bottomFlange - 2d * (offset + t_w),
                                                           0.014, 0.014, 0.014);
                        break;
                    }

                case BoxProfileSubType:
                    {
                        var D1 = PPI.aProfileItemParameters[0] as ProfileItemParameter;
                        var D2 = PPI.aProfileItemParameters[1] as ProfileItemParameter;
                        var D3 = PPI.aProfileItemParameters[2] as ProfileItemParameter;
                        var D4 = PPI.aProfileItemParameters[3] as ProfileItemParameter;
                        var D5 = PPI.aProfileItemParameters[4] as ProfileItemParameter;

                        height = D1.Value * 0.001;
                        width = D4.Value * 0.001;
                        double t_w = D2.Value * 0.001;
                        double t_f = D3.Value * 0.001;
                        double offset = D5.Value * 0.001;

                        // Symmetric case: one width serves both flanges and both thicknesses are
                        // t_f, so height 0.4 with t_f 0.02 gives 0.36 between flanges.
                        RectangleProfileCreator.Create(cs, width,
                                                           width,
                                                           height - 2d * t_f,
                                                           width - 2d * (offset + t_w),
                                                           0.014, 0.014, 0.014);
                        break;
                    }

                default:
                    // Other subtypes are rejected before width or height are assigned, so the
                    // caller's ref values keep whatever they held.
                    throw new NotSupportedException(String.Format("{0} log.ErrorFormat(_parameters)", PPI.ProfilePrefix, pisTypeEnum.ToString()));
            }

            return cs;
        }

        /// <summary>
        /// Returns CrossSection.
        /// </summary>
        private CrossSection BuildSolidSection(LibraryProfileItem libraryProfileItem, Hashtable ht, Material material, ParametricProfileItem PPI, ProfileItem.ProfileItemSubTypeEnum pisTypeEnum, ref double width, ref double height)
        {
            CrossSectionParameter csParameter = ModelFactory.CreateCrossSectionParameter();

            csParameter.Id = componentCounter++;
            csParameter.Material = new OM.ReferenceElement(material);
            csParameter.Name = libraryProfileItem.ProfileName;

            CrossSection cs = csParameter;

            switch (pisTypeEnum)
            {
                case SolidProfileSubType:
                    {
                        var D1 = PPI.aProfileItemParameters[0] as ProfileItemParameter;
                        var D2 = PPI.aProfileItemParameters[1] as ProfileItemParameter;
                        var D3 = PPI.aProfileItemParameters[2] as ProfileItemParameter;
                        var D4 = PPI.aProfileItemParameters[3] as ProfileItemParameter;

                        // Unlike the flanged cases, width comes directly from the fourth parameter
                        // rather than from a maximum, so a catalog value of 200 becomes 0.2.
                        height = D1.Value * 0.001;
                        double t_1 = D2.Value * 0.001;
                        double t_2 = D3.Value * 0.001;
                        width = D4.Value * 0.001;

                        CrossSectionProfileCreator.CreateTubeProfileCS(cs, width, height, t_1, 0.001, t_2, false);
                        break;
                    }

                // Any subtype other than SolidProfileSubType lands here instead of throwing. It
                // needs at least six parameters because the sixth is read, while the third and
                // fifth are ignored.
                default:
                    {
                        var D1 = PPI.aProfileItemParameters[0] as ProfileItemParameter;
                        var D2 = PPI.aProfileItemParameters[1] as ProfileItemParameter;
                        var D4 = PPI.aProfileItemParameters[3] as ProfileItemParameter;
                        var D6 = PPI.aProfileItemParameters[5] as ProfileItemParameter;

                        height = D1.Value * 0.001;
                        double t_f = D2.Value * 0.001;
                        double width_1 = D4.Value * 0.001;
                        double width_2 = D6.Value * 0.001;
                        // The larger of the fourth and sixth parameters becomes the width, e.g.
                        // 0.15 and 0.2 give 0.2.
                        width = Math.Max(width_2, width_1);

                        CrossSectionProfileCreator.CreateRCrossSection(cs, width, height, t_f, 0.001, false);
                        break;
                    }
            }

            return cs;
        }
        #endregion
    }
}
