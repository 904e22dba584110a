/*
 * Turns a Tekla catalog profile into a cross-section parameter object for the SyneLin open model,
 * choosing the builder by the profile's subtype. Both methods follow the same path. Each takes an
 * id from the shared nextParameterId counter, attaches the material and profile name, and reads
 * fixed positions of the parametric profile's parameter list. Every value read is scaled by 0.001
 * before it is handed to a CrossSectionParameter2 setter. Depth and thickness go back to the
 * caller through ref parameters alongside the returned section.
 */
namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
    using System;
    using System.Collections;

    using SyneLin.OpenModel;
    using SyneLin.OpenModel.CrossSection;
    using Material = SyneLin.OpenModel.Material.Material;
    using global::Tekla.Structures.Catalogs;

    public partial class TeklaToLORDEREL
    {
        /// <summary>
        /// Handles HSECTION and PROFILE as tapered sections and throws NotSupportedException for
        /// any other subtype, after the id counter has already been advanced.
        /// </summary>
        private CrossSection BuildSectionByProfileType(LibraryProfileItem profile, Hashtable siemensSectionParams, Material material, ParametricProfileItem piParametric, ProfileItem.ProfileItemSubTypeEnum profileType, ref double depth, ref double thickness)
        {
            var crossSectionParameter = new CrossSectionParameter();

            crossSectionParameter.Id = nextParameterId++;
            crossSectionParameter.Material = new ReferenceElement(material);
            crossSectionParameter.Name = profile.ProfileName;

            CrossSectionParameter crossSection = crossSectionParameter;

            if (profileType == ProfileItem.ProfileItemSubTypeEnum.HSECTION)
            {
                // Seven entries are read by position, so the list must hold at least seven or
                // indexing throws; an entry that is not a ProfileItemParameter becomes null
                // through the as cast and fails on .Value.
                var paramB = piParametric.aProfileItemParameters[0] as ProfileItemParameter;
                var paramW = piParametric.aProfileItemParameters[1] as ProfileItemParameter;
                var paramR = piParametric.aProfileItemParameters[2] as ProfileItemParameter;
                var paramT = piParametric.aProfileItemParameters[3] as ProfileItemParameter;
                var paramH = piParametric.aProfileItemParameters[4] as ProfileItemParameter;
                var paramP = piParametric.aProfileItemParameters[5] as ProfileItemParameter;
                var paramS = piParametric.aProfileItemParameters[6] as ProfileItemParameter;

                // Thickness comes from the first parameter and height from the fourth; a stored
                // 200, for example, becomes 0.2.
                thickness = paramB.Value * 0.001;
                double web = paramW.Value * 0.001;
                double radius = paramR.Value * 0.001;
                double height = paramT.Value * 0.001;
                double tapperHeight = paramH.Value * 0.001;
                double tapperPosition = paramP.Value * 0.001;
                double tapperAngle = paramS.Value * 0.001;

                // Depth here is an angle in radians from Atan2, not a scaled parameter: height 0.2
                // and tapperPosition 0.2 give about 0.785.
                depth = Math.Atan2(height, tapperPosition);

                // The third argument is thickness minus radius and tapperHeight, e.g. 0.2 − (0.01
                // + 0.02) = 0.17; the fourth is tapperPosition minus twice the sum of tapperAngle
                // and web.
                CrossSectionParameter2.SetTapered(crossSection, height, tapperPosition, thickness - (radius + tapperHeight), tapperPosition - 2 * (tapperAngle + web), 0.014, 0.014, 0.014);
            }
            else if (profileType == ProfileItem.ProfileItemSubTypeEnum.PROFILE)
            {
                // Only five entries are read here, with index 3 supplying depth.
                var param0 = piParametric.aProfileItemParameters[0] as ProfileItemParameter;
                var param1 = piParametric.aProfileItemParameters[1] as ProfileItemParameter;
                var param2 = piParametric.aProfileItemParameters[2] as ProfileItemParameter;
                var param3 = piParametric.aProfileItemParameters[3] as ProfileItemParameter;
                var param4 = piParametric.aProfileItemParameters[4] as ProfileItemParameter;

                thickness = param0.Value * 0.001;
                depth = param3.Value * 0.001;
                double tf = param1.Value * 0.001;
                double r1 = param2.Value * 0.001;
                double r2 = param4.Value * 0.001;

                // Depth fills both leading arguments; with depth 0.3, r2 0.01 and tf 0.015 the
                // fourth argument is 0.3 − 2 × 0.025 = 0.25, and thickness 0.1 with r1 0.01 gives
                // 0.08 for the third.
                CrossSectionParameter2.SetTapered(crossSection, depth, depth, thickness - 2 * r1, depth - 2 * (r2 + tf), 0.014, 0.014, 0.014);
            }
            else
            {
                // The message is filled with the profile prefix and the subtype's enum name.
                throw new NotSupportedException(string.Format(Resources.ConnectionMessages.TeklaToLORDEREL.Exception_CrossSectionSubtypeIsNotSupported, piParametric.ProfilePrefix, profileType.ToString()));
            }

            return crossSection;
        }

        private CrossSection BuildSectionByParametricType(LibraryProfileItem profile, Hashtable siemensSectionParams, Material material, ParametricProfileItem piParametric, ProfileItem.ProfileItemSubTypeEnum profileType, ref double depth, ref double thickness)
        {
            var crossSectionParameter = new CrossSectionParameter();

            crossSectionParameter.Id = nextParameterId++;
            crossSectionParameter.Material = new ReferenceElement(material);
            crossSectionParameter.Name = profile.ProfileName;

            CrossSectionParameter crossSection = crossSectionParameter;

            if (profileType == ProfileItem.ProfileItemSubTypeEnum.UPROFILE)
            {
                var param0 = piParametric.aProfileItemParameters[0] as ProfileItemParameter;
                var param1 = piParametric.aProfileItemParameters[1] as ProfileItemParameter;
                var param2 = piParametric.aProfileItemParameters[2] as ProfileItemParameter;
                var param3 = piParametric.aProfileItemParameters[3] as ProfileItemParameter;

                thickness = param0.Value * 0.001;
                double tf = param1.Value * 0.001;
                double r1 = param2.Value * 0.001;
                depth = param3.Value * 0.001;

                // The 0.001 and false arguments are the same for every U profile.
                CrossSectionParameter2.SetFilletI(crossSection, depth, thickness, tf, 0.001, r1, false);
            }
            else
            {
                // Indexes 2 and 4 are skipped, yet index 5 still requires at least six entries.
                var param0 = piParametric.aProfileItemParameters[0] as ProfileItemParameter;
                var param1 = piParametric.aProfileItemParameters[1] as ProfileItemParameter;
                var param3 = piParametric.aProfileItemParameters[3] as ProfileItemParameter;
                var param5 = piParametric.aProfileItemParameters[5] as ProfileItemParameter;

                thickness = param0.Value * 0.001;
                double tfw = param1.Value * 0.001;
                double r1 = param3.Value * 0.001;
                double r3 = param5.Value * 0.001;

                // As in the HSECTION branch, depth becomes an Atan2 angle; r3 0.01 and r1 0.01
                // give about 0.785.
                depth = Math.Atan2(r3, r1);

                CrossSectionParameter2.SetFilletZ(crossSection, depth, thickness, tfw, 0.001, false);
            }

            return crossSection;
        }
    }
}
