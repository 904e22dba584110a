/*
 * Builds analysis cross-section objects from Tekla library profile items. Each builder reads the
 * profile's parameters, converts them with UnitExtensions.ToMetres, creates a named section and
 * hands the values to a CrossSectionFactory fill method chosen by profile kind. Most builders
 * first flatten the parameter list into a Hashtable with ReadProfileParameters and then look
 * values up through the static key fields. CreateParametricSection instead reads parameters by
 * their position in the list. All shared state is read-only key strings, so the builders can be
 * called in any order.
 */
using System;
using System.Collections;
using Tekla.Structures.Catalogs;
using SyneLin.OpenModel;
using Steel.TeklaStructures.Shared;

namespace App.Singletons {

    static partial class ProfileSectionFactory
    {
        public const double ComparisonTolerance = 0.005;

        /// <summary>
        /// Each key is a Tekla profile attribute name taken from Constants, and it is used as a
        /// Hashtable key against ProfileItemParameter.Property. The field names do not always match
        /// the attribute they read; ThicknessKey, for example, holds the Outer_Diameter attribute.
        /// </summary>
        public static readonly string FirstParameterKey = Constants.TeklaAttributes.Profile.Height;
        public static readonly string ProfileWidthKey = Constants.TeklaAttributes.Profile.Width;
        public static readonly string ThicknessKey = Constants.TeklaAttributes.Profile.Outer_Diameter;
        private static readonly string FourthParameterKey = Constants.TeklaAttributes.Profile.WebThickness;
        private static readonly string FifthParameterKey = Constants.TeklaAttributes.Profile.BottomFlangeWidth;
        private static readonly string SixthParameterKey = Constants.TeklaAttributes.Profile.BottomFlangeThickness;
        private static readonly string SeventhParameterKey = Constants.TeklaAttributes.Profile.ReinforceWidth;
        private static readonly string BottomHeightKey = Constants.TeklaAttributes.Profile.ReinforceAngle;
        private static readonly string FlangeWidthKey = Constants.TeklaAttributes.Profile.TopFlangeWidth;
        private static readonly string FlangeThicknessKey = Constants.TeklaAttributes.Profile.TopFlangeThickness;
        private static readonly string EleventhParameterKey = Constants.TeklaAttributes.Profile.InternalRadiusTopFlange;
        /// <summary>
        /// TwelfthParameterKey and ThirteenthParameterKey hold the same Wall_Thickness attribute,
        /// so both look up the same Hashtable entry.
        /// </summary>
        private static readonly string TwelfthParameterKey = Constants.TeklaAttributes.Profile.Wall_Thickness;
        private static readonly string ThirteenthParameterKey = Constants.TeklaAttributes.Profile.Wall_Thickness;
        private static readonly string FourteenthParameterKey = Constants.TeklaAttributes.Profile.RootRadius;
        private static readonly string FifteenthParameterKey = Constants.TeklaAttributes.Profile.FlangeSlope;
        private static readonly string RadiusAKey = Constants.TeklaAttributes.Profile.ToeRadius;
        private static readonly string RadiusBKey = Constants.TeklaAttributes.Profile.RadiusLipToFlange;

        /// <summary>
        /// Maps each parameter's Property to its Value. When a property appears more than once, the
        /// later value overwrites the earlier one, so the last occurrence wins. An empty parameter
        /// list gives an empty table. Callers cast the looked-up values to double, so each needed
        /// entry must exist and be a boxed double; a missing key yields null and the unboxing cast
        /// throws.
        /// </summary>
        public static Hashtable ReadProfileParameters(LibraryProfileItem profile)
        {
            var result = new Hashtable();
            foreach (ProfileItemParameter item in profile.aProfileItemParameters)
            {
                if (result.Contains(item.Property))
                {
                    result[item.Property] = item.Value;
                }
                else
                {
                    result.Add(item.Property, item.Value);
                }
            }
            return result;
        }

        /// <summary>
        /// Reads parameters by index, not by key, so the list order of the parametric item decides
        /// which value becomes which dimension.
        /// </summary>
        internal static CrossSection.CrossSection CreateParametricSection(
            LibraryProfileItem profile,
            ParametricProfileItem item,
            ProfileItem.ProfileItemSubTypeEnum profileItemSub)
        {
            // For this subtype only the first four parameters are read. They are taken in list
            // order as B, H, T0 and T1 but passed to FillCssTarc as tf, bAVG, hS, 0.001, tw,
            // false. An element that is not a ProfileItemParameter becomes null through 'as', and
            // reading its Value then throws.
            if (profileItemSub == ProfileItem.ProfileItemSubTypeEnum.PROFILE_CU_SYMMETRICAL)
            {
                var crossSection0 = new CrossSection.CrossSectionParameter();
                crossSection0.Name = profile.ProfileName;
                var ProfileItemB = item.aProfileItemParameters[0] as ProfileItemParameter;
                var ProfileItemH = item.aProfileItemParameters[1] as ProfileItemParameter;
                var ProfileItemT0 = item.aProfileItemParameters[2] as ProfileItemParameter;
                var ProfileItemT1 = item.aProfileItemParameters[3] as ProfileItemParameter;

                double hS = UnitExtensions.ToMetres(ProfileItemH.Value);
                double bAVG = UnitExtensions.ToMetres(ProfileItemB.Value);
                double tw = UnitExtensions.ToMetres(ProfileItemT0.Value);
                double tf = UnitExtensions.ToMetres(ProfileItemT1.Value);

                CrossSection.CrossSectionFactory.FillCssTarc(crossSection0, tf, bAVG, hS, 0.001, tw, false);
                return crossSection0;
            }

            // Every other subtype needs at least six parameters in this fixed order. The values
            // are passed to CreateRectangleRegion in a different order than they are read (W, H2,
            // TF, WB, H, TW). The same WB value is then given to FillColdFormedGeneral together
            // with the region.
            var ProfileItemWp = item.aProfileItemParameters[0] as ProfileItemParameter;
            var ProfileItemWBp = item.aProfileItemParameters[1] as ProfileItemParameter;
            var ProfileItemHp = item.aProfileItemParameters[2] as ProfileItemParameter;
            var ProfileItemH2p = item.aProfileItemParameters[3] as ProfileItemParameter;
            var ProfileItemTWp = item.aProfileItemParameters[4] as ProfileItemParameter;
            var ProfileItemTFp = item.aProfileItemParameters[5] as ProfileItemParameter;

            double wS = UnitExtensions.ToMetres(ProfileItemWp.Value);
            double wsB = UnitExtensions.ToMetres(ProfileItemWBp.Value);
            double hSp = UnitExtensions.ToMetres(ProfileItemHp.Value);
            double h2Sp = UnitExtensions.ToMetres(ProfileItemH2p.Value);
            double tWsp = UnitExtensions.ToMetres(ProfileItemTWp.Value);
            double tfSp = UnitExtensions.ToMetres(ProfileItemTFp.Value);

            Geometry2D.Region2D region = CreateRectangleRegion(wS, h2Sp, tfSp, wsB, hSp, tWsp);
            var csCF = new CrossSection.CrossSectionGeneralColdFormed();
            csCF.Name = profile.ProfileName;
            csCF.CrossSectionType = CrossSection.CrossSectionType.CFGeneral;
            CrossSection.CrossSectionFactory.FillColdFormedGeneral(csCF, region, wsB, 0.001);
            return csCF;
        }

        /// <summary>
        /// The welded-symmetrical subtype uses only height, width, the WebThickness value and the
        /// TopFlangeWidth value. Every other subtype also needs the top flange thickness and radius
        /// entries to be present in the table.
        /// </summary>
        internal static CrossSection.CrossSection CreateSectionFromDimensions(LibraryProfileItem profile)
        {
            var profileParameters = ReadProfileParameters(profile);

            var crossSection = new CrossSection.CrossSectionParameter();
            crossSection.Name = profile.ProfileName;

            double height = UnitExtensions.ToMetres((double)profileParameters[FirstParameterKey]);
            double width = UnitExtensions.ToMetres((double)profileParameters[ProfileWidthKey]);
            double fourthValue = UnitExtensions.ToMetres((double)profileParameters[FourthParameterKey]);
            double flangeWidth = UnitExtensions.ToMetres((double)profileParameters[FlangeWidthKey]);

            if (profile.ProfileItemSubType == ProfileItem.ProfileItemSubTypeEnum.PROFILE_I_WELDED_SYMMETRICAL)
            {
                // The width is narrowed by twice the WebThickness value before FillWeldedI is
                // called. For example, width 0.2 and a WebThickness value of 0.01 give 0.2 - 0.02
                // = 0.18.
                width -= fourthValue * 2d;
                CrossSection.CrossSectionFactory.FillWeldedI(crossSection, height, width, flangeWidth, fourthValue);
            }
            else
            {
                double flangeThickness = UnitExtensions.ToMetres((double)profileParameters[FlangeThicknessKey]);
                double eleventhValue = UnitExtensions.ToMetres((double)profileParameters[EleventhParameterKey]);
                CrossSection.CrossSectionFactory.FillCssIarc(crossSection, height, width, flangeWidth, fourthValue, flangeThickness, 0.001, eleventhValue);
            }
            return crossSection;
        }

        /// <summary>
        /// Reads the same six attributes as the non-welded branch of CreateSectionFromDimensions
        /// but passes them to FillCssSteelChannel, with the last argument fixed to false.
        /// </summary>
        internal static CrossSection.CrossSection CreateBoxSection(LibraryProfileItem profile)
        {
            var profileParameters = ReadProfileParameters(profile);

            var crossSection = new CrossSection.CrossSectionParameter();
            crossSection.Name = profile.ProfileName;

            double height = UnitExtensions.ToMetres((double)profileParameters[FirstParameterKey]);
            double width = UnitExtensions.ToMetres((double)profileParameters[ProfileWidthKey]);
            double fourthValue = UnitExtensions.ToMetres((double)profileParameters[FourthParameterKey]);
            double flangeWidth = UnitExtensions.ToMetres((double)profileParameters[FlangeWidthKey]);
            double flangeThickness = UnitExtensions.ToMetres((double)profileParameters[FlangeThicknessKey]);
            double eleventhValue = UnitExtensions.ToMetres((double)profileParameters[EleventhParameterKey]);

            CrossSection.CrossSectionFactory.FillCssSteelChannel(crossSection, height, width, flangeWidth, fourthValue, flangeThickness, 0.001, eleventhValue, false);
            return crossSection;
        }

        /// <summary>
        /// The square subtype has no separate height, so the width is reused for it. Every other
        /// subtype reads the height from the Height attribute.
        /// </summary>
        internal static CrossSection.CrossSection CreateTubeSection(LibraryProfileItem profile)
        {
            var profileParameters = ReadProfileParameters(profile);

            var crossSection = new CrossSection.CrossSectionParameter();
            crossSection.Name = profile.ProfileName;

            double width = UnitExtensions.ToMetres((double)profileParameters[ProfileWidthKey]);
            double height = width;
            if (profile.ProfileItemSubType != ProfileItem.ProfileItemSubTypeEnum.PROFILE_P_SQUARE)
            {
                height = UnitExtensions.ToMetres((double)profileParameters[FirstParameterKey]);
            }
            double wallThickness = UnitExtensions.ToMetres((double)profileParameters[ThirteenthParameterKey]);
            double outerRadius = UnitExtensions.ToMetres((double)profileParameters[FourteenthParameterKey]);
            // The inner radius is the outer radius minus the wall thickness, with a floor of
            // 0.001. For example, outer 0.008 and wall 0.005 give 0.003, while outer 0.01 and wall
            // 0.012 give -0.002, which is raised to 0.001.
            double innerRadius = outerRadius - wallThickness > 0.001 ? outerRadius - wallThickness : 0.001;
            // The outer radius gets the same 0.001 floor, so a zero RootRadius value becomes
            // 0.001.
            double radius = outerRadius > 0.001 ? outerRadius : 0.001;

            CrossSection.CrossSectionFactory.FillCssSteelRectangularHollow(crossSection, width, height, wallThickness, innerRadius, radius, 0.001);
            return crossSection;
        }

        /// <summary>
        /// Passes the BottomFlangeWidth value where the other builders pass WebThickness. The angle
        /// is built with both trailing flags set to false.
        /// </summary>
        internal static CrossSection.CrossSection CreateFlangedSection(LibraryProfileItem profile)
        {
            var profileParameters = ReadProfileParameters(profile);

            var crossSection = new CrossSection.CrossSectionParameter();
            crossSection.Name = profile.ProfileName;

            double height = UnitExtensions.ToMetres((double)profileParameters[FirstParameterKey]);
            double width = UnitExtensions.ToMetres((double)profileParameters[ProfileWidthKey]);
            double fifthValue = UnitExtensions.ToMetres((double)profileParameters[FifthParameterKey]);
            double flangeThickness = UnitExtensions.ToMetres((double)profileParameters[FlangeThicknessKey]);
            double eleventhValue = UnitExtensions.ToMetres((double)profileParameters[EleventhParameterKey]);

            CrossSection.CrossSectionFactory.FillCssSteelAngle(crossSection, height, width, fifthValue, flangeThickness, eleventhValue, 0.001, false, false);
            return crossSection;
        }

        /// <summary>
        /// The diameter comes from the Outer_Diameter attribute and the wall thickness from
        /// Wall_Thickness. FillCHSPar receives half the diameter, so a diameter of 0.1 is passed as
        /// 0.05.
        /// </summary>
        internal static CrossSection.CrossSection CreateCircleSection2(LibraryProfileItem profile)
        {
            var profileParameters = ReadProfileParameters(profile);

            var crossSection = new CrossSection.CrossSectionParameter();
            crossSection.Name = profile.ProfileName;

            double diameter = UnitExtensions.ToMetres((double)profileParameters[ThicknessKey]);
            double wt = UnitExtensions.ToMetres((double)profileParameters[TwelfthParameterKey]);

            CrossSection.CrossSectionFactory.FillCHSPar(crossSection, 0.5 * diameter, wt);
            return crossSection;
        }

        /// <summary>
        /// Width and height go to FillRectangle in that order, and the section is then rotated by
        /// PI/2 radians, which is a quarter turn.
        /// </summary>
        internal static CrossSection.CrossSection CreateBarSection(LibraryProfileItem profile)
        {
            var profileParameters = ReadProfileParameters(profile);

            var crossSection = new CrossSection.CrossSectionParameter();
            crossSection.Name = profile.ProfileName;

            double width = UnitExtensions.ToMetres((double)profileParameters[ProfileWidthKey]);
            double height = UnitExtensions.ToMetres((double)profileParameters[FirstParameterKey]);

            CrossSection.CrossSectionFactory.FillRectangle(crossSection, width, height);
            crossSection.CrossSectionRotation = Math.PI / 2;
            return crossSection;
        }
    }
}
