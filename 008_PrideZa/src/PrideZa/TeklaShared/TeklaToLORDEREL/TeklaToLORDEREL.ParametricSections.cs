/*
 * Turns a parametric Tekla catalog profile into a CrossSectionParameter in one of three ways: a
 * tapered shape found by parameter name, a cold-formed shape read by list position, or a welded I,
 * square or tube shape chosen by subtype. Each builder takes the next id from the shared
 * nextParameterId counter, links the given material, and names the section after the library
 * profile. Catalog values are multiplied by 0.001 into the metres noted on the ref parameters. The
 * overall width and height go back to the caller through those ref parameters.
 */
using System;
using System.Collections;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using Tekla.Structures.Catalogs;
using Material = SyneLin.OpenModel.Material.Material;


namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
    public partial class TeklaToLORDEREL
    {

        #region ProfileParameterConverter
        /// <summary>
        ///  Convert profile to cross section if it is parametric.
        /// </summary>
        private CrossSection BuildParametricSection(
            global::Tekla.Structures.Catalogs.LibraryProfileItem profileItem,
            System.Collections.Hashtable properties,
            Material material,
            ParametricProfileItem profile,
            ProfileItem.ProfileItemSubTypeEnum subType,
            ref double width,                                                        //unit: m
            ref double height                                                        //unit: m
            )
        {
            CrossSectionParameter lorderelCrossSection = new CrossSectionParameter();
            // Post-increment, so this section gets the current counter value and the next builder
            // call gets the one after it.
            lorderelCrossSection.Id = nextParameterId++;
            lorderelCrossSection.Material = new ReferenceElement(material);
            lorderelCrossSection.Name = profileItem.ProfileName;

            CrossSectionParameter crossSection = lorderelCrossSection;
            double width1 = 0, width2 = 0, thickness1 = 0, thickness2 = 0, webThickness = 0;

            // Both outputs are reset so a profile that lacks these entries reports zero rather
            // than whatever the caller passed in.
            height = 0;
            width = 0;

            // Matches on the property name, so list order does not matter; unknown names are
            // skipped, a repeated name keeps its last value, and any missing one stays zero.
            foreach (Tekla.Structures.Catalogs.ProfileItemParameter item in profile.ParameterList)
            {
                if (item.Property == "HEIGHT")
                {
                    height = item.Value * 0.001;
                }
                else if (item.Property == "WEB_THICKNESS")
                {
                    webThickness = item.Value * 0.001;
                }
                else if (item.Property == "FLANGE_THICKNESS")
                {
                    width1 = item.Value * 0.001;
                }
                else if (item.Property == "WIDTH")
                {
                    width2 = item.Value * 0.001;
                }
                else if (item.Property == "TOP_FLANGE_WIDTH")
                {
                    thickness1 = item.Value * 0.001;
                }
                else if (item.Property == "WEB_UNDERCUT_R1")
                {
                    thickness2 = item.Value * 0.001;
                }
            }

            // Only the tapered builder sets the rotation explicitly.
            crossSection.CrossSectionRotation = 0.0;
            // The reported width is the larger of the two widths, e.g. 0.2 and 0.3 give 0.3.
            width = Math.Max(width1, width2);

            // The six values are passed in this fixed order, so each variable's position here
            // decides what the shape call receives.
            crossSection.SetShapeTapered(height, width1, width2, thickness1, thickness2, webThickness);

            return crossSection;
        }

        private CrossSection BuildIndexedSection(
            global::Tekla.Structures.Catalogs.LibraryProfileItem profileItem,
            System.Collections.Hashtable properties,
            Material material,
            ParametricProfileItem profile,
            ProfileItem.ProfileItemSubTypeEnum subType,
            ref double width,                                                        //unit: m
            ref double height                                                        //unit: m
            )
        {
            CrossSectionParameter lorderelCrossSection = new CrossSectionParameter();
            lorderelCrossSection.Id = nextParameterId++;
            lorderelCrossSection.Material = new ReferenceElement(material);
            lorderelCrossSection.Name = profileItem.ProfileName;

            CrossSectionParameter crossSection = lorderelCrossSection;

            // Reads by position, so the list needs at least four entries. An entry that is not a
            // ProfileItemParameter makes the as-cast null and the Value read below throw.
            Tekla.Structures.Catalogs.ProfileItemParameter h = profile.ParameterList[0] as Tekla.Structures.Catalogs.ProfileItemParameter;  //height
            Tekla.Structures.Catalogs.ProfileItemParameter w = profile.ParameterList[1] as Tekla.Structures.Catalogs.ProfileItemParameter;  //width
            Tekla.Structures.Catalogs.ProfileItemParameter d1 = profile.ParameterList[2] as Tekla.Structures.Catalogs.ProfileItemParameter;
            Tekla.Structures.Catalogs.ProfileItemParameter d2 = profile.ParameterList[3] as Tekla.Structures.Catalogs.ProfileItemParameter;
            height = (double)h.Value * 0.001;
            width = (double)w.Value * 0.001;
            double thickness = (double)d1.Value * 0.001;
            double dimension = (double)d2.Value * 0.001;

            // The fifth argument is derived as half the thickness, e.g. a 3 mm catalog value gives
            // 0.003 and then 0.0015. The remaining arguments are fixed.
            crossSection.SetShapeColdFormed(width, height, thickness, dimension, 0.5 * thickness, 0.001, false, false);

            return crossSection;
        }

        private CrossSection BuildSectionBySubType(
            global::Tekla.Structures.Catalogs.LibraryProfileItem profileItem,
            System.Collections.Hashtable properties,
            Material material,
            ParametricProfileItem profile,
            ProfileItem.ProfileItemSubTypeEnum subType,
            ref double width,                                                        //unit: m
            ref double height                                                        //unit: m
            )
        {
            CrossSectionParameter lorderelCrossSection = new CrossSectionParameter();
            lorderelCrossSection.Id = nextParameterId++;
            lorderelCrossSection.Material = new ReferenceElement(material);
            lorderelCrossSection.Name = profileItem.ProfileName;
            CrossSectionParameter crossSection = lorderelCrossSection;

            // Both unsymmetrical welded subtypes share one layout, with flange widths and
            // thicknesses at positions 2 to 5; index 1 is not read.
            if (subType == ProfileItem.ProfileItemSubTypeEnum.PROFILE_I_WELDED_UNSYMMETRICAL ||
                subType == ProfileItem.ProfileItemSubTypeEnum.PROFILE_I_WELDED_UNSYMMETRICAL2)
            {
                Tekla.Structures.Catalogs.ProfileItemParameter h = profile.ParameterList[0] as Tekla.Structures.Catalogs.ProfileItemParameter;
                Tekla.Structures.Catalogs.ProfileItemParameter t1 = profile.ParameterList[2] as Tekla.Structures.Catalogs.ProfileItemParameter;
                Tekla.Structures.Catalogs.ProfileItemParameter b1 = profile.ParameterList[3] as Tekla.Structures.Catalogs.ProfileItemParameter;
                Tekla.Structures.Catalogs.ProfileItemParameter t2 = profile.ParameterList[4] as Tekla.Structures.Catalogs.ProfileItemParameter;
                Tekla.Structures.Catalogs.ProfileItemParameter b2 = profile.ParameterList[5] as Tekla.Structures.Catalogs.ProfileItemParameter;

                height = (double)h.Value * 0.001;
                double thickness1 = (double)t1.Value * 0.001;
                double width1 = (double)b1.Value * 0.001;
                double thickness2 = (double)t2.Value * 0.001;
                double width2 = (double)b2.Value * 0.001;

                // As in the tapered case, the larger flange width becomes the reported width.
                width = Math.Max(width1, width2);

                // The third argument is the height minus both thicknesses, e.g. 500, 20 and 15 in
                // the catalog give 0.5 - 0.02 - 0.015 = 0.465. The last three values are constants
                // rather than catalog data.
                crossSection.SetShape(width1, width2, height - thickness1 - thickness2, 0.014, 0.014, 0.014);
            }
            else
            {
                // All other subtypes share a five-entry layout, so their lists need at least five
                // items.
                Tekla.Structures.Catalogs.ProfileItemParameter h = profile.ParameterList[0] as Tekla.Structures.Catalogs.ProfileItemParameter;
                Tekla.Structures.Catalogs.ProfileItemParameter w = profile.ParameterList[1] as Tekla.Structures.Catalogs.ProfileItemParameter;
                Tekla.Structures.Catalogs.ProfileItemParameter R1 = profile.ParameterList[2] as Tekla.Structures.Catalogs.ProfileItemParameter;
                Tekla.Structures.Catalogs.ProfileItemParameter R2 = profile.ParameterList[3] as Tekla.Structures.Catalogs.ProfileItemParameter;
                Tekla.Structures.Catalogs.ProfileItemParameter R3 = profile.ParameterList[4] as Tekla.Structures.Catalogs.ProfileItemParameter;

                height = (double)h.Value * 0.001;
                width = (double)w.Value * 0.001;
                double t = (double)R1.Value * 0.001;
                double T = (double)R2.Value * 0.001;
                double r1 = (double)R3.Value * 0.001;

                // Symmetric welded subtypes go to the square shape; every remaining subtype,
                // including any not listed here, is built as a tube.
                if (subType == ProfileItem.ProfileItemSubTypeEnum.PROFILE_I_WELDED_SYMMETRICAL ||
                    subType == ProfileItem.ProfileItemSubTypeEnum.PROFILE_I_WELDED_SYMMETRICAL2)
                {
                    // Both thicknesses are taken off the height, e.g. 400 and 12 give 0.4 - 0.024
                    // = 0.376.
                    crossSection.SetShapeSquare(width, height - 2 * T, t, T);
                }
                else
                {
                    // r1 is passed in two argument positions, and the other two extra arguments
                    // are fixed values.
                    crossSection.SetShapeTube(height, width, t, T, r1, 0.001, r1, 0);
                }
            }

            return crossSection;
        }
        #endregion
    }
}
