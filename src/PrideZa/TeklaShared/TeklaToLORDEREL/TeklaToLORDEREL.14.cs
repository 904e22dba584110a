/*
 * Converts parametric library profiles into open-model cross-sections. Each builder gives the
 * section a fresh id from the shared componentCounter, a reference to the given material and the
 * profile name. It then reads the profile's parameter list, converts millimetres to metres,
 * returns the overall width and height through the ref arguments, and hands the dimensions to a
 * shape-specific Create helper that fills in the same CrossSectionParameter. One builder finds
 * parameters by property name; the other two rely on their position in the list.
 */
using System;
using System.Collections;
using App.Singletons;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using Tekla.Structures.Catalogs;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
    public partial class TeklaToLORDEREL
    {
        #region "Private: Profile type -> CrossSection methods"
        /// <summary>
        /// Finds each dimension by comparing property names with resource strings, so the order of
        /// parameters does not matter.
        /// </summary>
        private CrossSection BuildSectionFromParameters(LibraryProfileItem profile, Hashtable cache, Material material,
            ParametricProfileItem primitive, ProfileItem.ProfileItemSubTypeEnum profileType, ref double width, ref double height)
        {
            CrossSectionParameter crossSection = new CrossSectionParameter();
            crossSection.Id = componentCounter++;
            crossSection.Material = new ReferenceElement(material);
            crossSection.Name = profile.ProfileName;

            // Any dimension whose property is absent stays zero and reaches the Create call as
            // zero.
            double topFlangeWidth = 0d;
            double bottomFlangeWidth = 0d;
            double topFlangeThickness = 0d;
            double bottomFlangeThickness = 0d;
            double webThickness = 0d;
            // The ref outputs are reset first, so a profile with no matching parameters reports
            // zero rather than whatever the caller passed in.
            height = 0d;
            width = 0d;

            foreach (ProfileItemParameter parameter in primitive.aProfileItemParameters)
            {
                // If a property occurs more than once in the list, the later value overwrites the
                // earlier one.
                if (parameter.Property == ResourceStrings.Get(7495))
                {
                    // For example, 300 (millimetres) becomes 0.3 metres.
                    height = parameter.Value * 0.001;                 // --> to meters
                }
                else if (parameter.Property == ResourceStrings.Get(7530))
                {
                    webThickness = parameter.Value * 0.001;
                }
                else if (parameter.Property == ResourceStrings.Get(7567))
                {
                    topFlangeWidth = parameter.Value * 0.001;
                }
                else if (parameter.Property == ResourceStrings.Get(7624))
                {
                    bottomFlangeWidth = parameter.Value * 0.001;
                }
                else if (parameter.Property == ResourceStrings.Get(7687))
                {
                    topFlangeThickness = parameter.Value * 0.001;
                }
                else if (parameter.Property == ResourceStrings.Get(7744))
                {
                    bottomFlangeThickness = parameter.Value * 0.001;
                }
            }

            crossSection.CrossSectionRotation = 0d;
            // The reported width is the wider flange, for example top 200 mm and bottom 150 mm
            // give 0.2.
            width = Math.Max(topFlangeWidth, bottomFlangeWidth);
            RectHollowSect.Create(crossSection, height, topFlangeWidth, bottomFlangeWidth, topFlangeThickness, bottomFlangeThickness, webThickness);
            return crossSection;
        }

        /// <summary>
        /// Reads the first four parameters strictly by position as height, width and two
        /// thicknesses, so the list must hold at least four entries. An entry that is not a
        /// ProfileItemParameter becomes null through the as cast, and reading its Value then
        /// throws.
        /// </summary>
        private CrossSection BuildSectionFromIndexedParameters(LibraryProfileItem profile, Hashtable cache, Material material,
            ParametricProfileItem primitive, ProfileItem.ProfileItemSubTypeEnum profileType, ref double width, ref double height)
        {
            CrossSectionParameter crossSection = new CrossSectionParameter();
            crossSection.Id = componentCounter++;
            crossSection.Material = new ReferenceElement(material);
            crossSection.Name = profile.ProfileName;

            var para = primitive.aProfileItemParameters;
            ProfileItemParameter H = para[0] as ProfileItemParameter;
            ProfileItemParameter B = para[1] as ProfileItemParameter;
            ProfileItemParameter T1 = para[2] as ProfileItemParameter;
            ProfileItemParameter T2 = para[3] as ProfileItemParameter;

            height = H.Value * 0.001;                 // --> to meters
            width = B.Value * 0.001;                  // --> to meters
            double t1 = T1.Value * 0.001;             // --> to meters
            double t2 = T2.Value * 0.001;             // --> to meters

            // Passes half of t1 and a fixed 0.001 m, with both flags false, after the four
            // measured dimensions.
            RectSect.Create(crossSection, width, height, t1, t2, 0.5 * t1, 0.001, false, false);
            return crossSection;
        }

        private CrossSection BuildSectionBySubType(LibraryProfileItem profile, Hashtable cache, Material material,
            ParametricProfileItem primitive, ProfileItem.ProfileItemSubTypeEnum profileType, ref double width, ref double height)
        {
            CrossSectionParameter crossSection = new CrossSectionParameter();
            crossSection.Id = componentCounter++;
            crossSection.Material = new ReferenceElement(material);
            crossSection.Name = profile.ProfileName;
            var para = primitive.aProfileItemParameters;

            if ((profileType == ProfileItem.ProfileItemSubTypeEnum.PROFILE_I_WELDED_UNSYMMETRICAL) ||
                (profileType == ProfileItem.ProfileItemSubTypeEnum.PROFILE_I_WELDED_UNSYMMETRICAL2))
            {
                ProfileItemParameter h = para[0] as ProfileItemParameter;
                ProfileItemParameter tf1 = para[2] as ProfileItemParameter;
                ProfileItemParameter b1 = para[3] as ProfileItemParameter;
                ProfileItemParameter tf2 = para[4] as ProfileItemParameter;
                ProfileItemParameter b2 = para[5] as ProfileItemParameter;

                height = h.Value * 0.001;
                double topFlangeThickness = tf1.Value * 0.001;
                double topFlangeWidth = b1.Value * 0.001;
                double bottomFlangeThickness = tf2.Value * 0.001;
                double bottomFlangeWidth = b2.Value * 0.001;
                // As in the name-based builder, width is the wider of the two flanges.
                width = Math.Max(topFlangeWidth, bottomFlangeWidth);

                // The third argument is the web depth between flanges, for example 0.5 - 0.02 -
                // 0.016 = 0.464 m. The three 0.014 values are fixed and do not come from the
                // profile.
                TaperedIBeam.Create(crossSection, topFlangeWidth, bottomFlangeWidth, height - topFlangeThickness - bottomFlangeThickness, 0.014, 0.014, 0.014);
            }
            else
            {
                ProfileItemParameter h = para[0] as ProfileItemParameter;
                ProfileItemParameter b = para[1] as ProfileItemParameter;
                ProfileItemParameter tw = para[2] as ProfileItemParameter;
                ProfileItemParameter tf = para[3] as ProfileItemParameter;
                ProfileItemParameter r = para[4] as ProfileItemParameter;

                height = h.Value * 0.001;
                width = b.Value * 0.001;
                double webThickness = tw.Value * 0.001;
                double flangeThickness = tf.Value * 0.001;
                double radius = r.Value * 0.001;

                if ((profileType == ProfileItem.ProfileItemSubTypeEnum.PROFILE_I_WELDED_SYMMETRICAL) ||
                    (profileType == ProfileItem.ProfileItemSubTypeEnum.PROFILE_I_WELDED_SYMMETRICAL2))
                {
                    // Welded symmetrical sections pass the clear depth between flanges, for
                    // example 0.4 - 2 × 0.015 = 0.37 m.
                    HoleSection.Create(crossSection, width, height - 2 * flangeThickness, webThickness, flangeThickness);
                }
                else
                {
                    // Other subtypes go to IBeam, which receives the read radius twice.
                    IBeam.Create(crossSection, height, width, webThickness, flangeThickness, radius, 0.001, radius, 0d);
                }
            }

            // Every branch returns the same object created at the top, since the Create helpers
            // fill it in place.
            return crossSection;
        }
        #endregion

    }
}
