/*
 * Builds a cross section from a parametric catalog profile. Each builder reads the profile's
 * parameters by position and converts them to doubles. It passes them, some derived, to a
 * CrossSectionFactory call that fills a CrossSectionParameter named after the library profile, and
 * then returns that parameter. BuildSubTypeCrossSection handles the two welded box-flange subtypes
 * and throws for any other subtype. BuildSimpleCrossSection handles the symmetrical cold-formed
 * channel and treats every other subtype as an angle.
 */
using System;
using SyneLin.OpenModel.CrossSection;
using Tekla.Structures.Catalogs;

namespace Singletons
{
    internal static partial class ProfileCrossSectionBuilder
    {
        internal static CrossSection BuildSubTypeCrossSection(LibraryProfileItem profileItem,
            ParametricProfileItem ppi,
            ProfileItem.ProfileItemSubTypeEnum type)
        {
            var parameter = new CrossSectionParameter { Name = profileItem.ProfileName };
            switch (type)
            {
                // This case reads seven parameters at positions 0 to 6. An index past the array's
                // end throws. An entry that is not a ProfileItemParameter becomes null through the
                // as cast and throws when its Value is read.
                case ProfileItem.ProfileItemSubTypeEnum.PROFILE_HK_UNSYMMETRICAL:
                    var h = ppi.aProfileItemParameters[0] as ProfileItemParameter;
                    var tw = ppi.aProfileItemParameters[1] as ProfileItemParameter;
                    var tf1 = ppi.aProfileItemParameters[2] as ProfileItemParameter;
                    var b1 = ppi.aProfileItemParameters[3] as ProfileItemParameter;
                    var tf2 = ppi.aProfileItemParameters[4] as ProfileItemParameter;
                    var b2 = ppi.aProfileItemParameters[5] as ProfileItemParameter;
                    var c = ppi.aProfileItemParameters[6] as ProfileItemParameter;

                    double H = DoubleConverter.ToDouble(h.Value);
                    double TW = DoubleConverter.ToDouble(tw.Value);
                    double TF1 = DoubleConverter.ToDouble(tf1.Value);
                    double B1 = DoubleConverter.ToDouble(b1.Value);
                    double TF2 = DoubleConverter.ToDouble(tf2.Value);
                    double B2 = DoubleConverter.ToDouble(b2.Value);
                    double C = DoubleConverter.ToDouble(c.Value);

                    // Two arguments are derived. H minus both flange thicknesses gives the height
                    // between the flanges: H=500, TF1=20, TF2=30 gives 450. B2 minus twice (C+TW)
                    // is what remains of B2 after removing C and TW on each side: B2=400, C=25,
                    // TW=10 gives 330.
                    CrossSectionFactory.CreateWeldedBoxFlange(parameter,
                        B1,
                        B2,
                        H - (TF1 + TF2),
                        B2 - 2d * (C + TW),
                        TW,
                        TF1,
                        TF2);

                    break;

                // The symmetrical subtype has only five parameters, so it uses one width and one
                // flange thickness for both flanges.
                case ProfileItem.ProfileItemSubTypeEnum.PROFILE_HK_SYMMETRICAL:
                    var hSym = ppi.aProfileItemParameters[0] as ProfileItemParameter;
                    var twSym = ppi.aProfileItemParameters[1] as ProfileItemParameter;
                    var tfSym = ppi.aProfileItemParameters[2] as ProfileItemParameter;
                    var bSym = ppi.aProfileItemParameters[3] as ProfileItemParameter;
                    var cSym = ppi.aProfileItemParameters[4] as ProfileItemParameter;

                    double HS = DoubleConverter.ToDouble(hSym.Value);
                    double BS = DoubleConverter.ToDouble(bSym.Value);
                    double TWS = DoubleConverter.ToDouble(twSym.Value);
                    double TFS = DoubleConverter.ToDouble(tfSym.Value);
                    double CS = DoubleConverter.ToDouble(cSym.Value);

                    // BS and TFS are passed twice, so the factory gets equal widths and
                    // thicknesses for both flanges. The derived values follow the same arithmetic
                    // as the unsymmetrical case.
                    CrossSectionFactory.CreateWeldedBoxFlange(parameter,
                        BS,
                        BS,
                        HS - (TFS + TFS),
                        BS - 2d * (CS + TWS),
                        TWS,
                        TFS,
                        TFS);

                    break;
                default:
                    // Any other subtype is rejected with a formatted message naming the profile
                    // prefix and the subtype.
                    throw new Exception(StringsV20.Format(StringsV20.CROSSSECTIONTYPE,
                        ppi.ProfilePrefix,
                        type.ToString()));
            }

            return parameter;
        }


        internal static CrossSection BuildSimpleCrossSection(LibraryProfileItem profileItem,
            ParametricProfileItem ppi,
            ProfileItem.ProfileItemSubTypeEnum type)
        {
            var parameter = new CrossSectionParameter { Name = profileItem.ProfileName };
            switch (type)
            {
                case ProfileItem.ProfileItemSubTypeEnum.PROFILE_CW_SYMMETRICAL:
                    var h = ppi.aProfileItemParameters[0] as ProfileItemParameter;
                    var b = ppi.aProfileItemParameters[1] as ProfileItemParameter;
                    var lip = ppi.aProfileItemParameters[2] as ProfileItemParameter;
                    var t = ppi.aProfileItemParameters[3] as ProfileItemParameter;

                    double H = DoubleConverter.ToDouble(h.Value);
                    double B = DoubleConverter.ToDouble(b.Value);
                    double LIP = DoubleConverter.ToDouble(lip.Value);
                    double T = DoubleConverter.ToDouble(t.Value);

                    // The arguments go in the order thickness, height, width, 0.001, lip, false.
                    CrossSectionFactory.CreateColdFormedChannel(parameter, T, H, B, 0.001, LIP, false);
                    break;
                default:
                    // Every subtype other than the symmetrical channel reaches this branch and is
                    // built as an angle. It reads positions 0, 1, 3 and 5 and skips positions 2
                    // and 4.
                    var h1 = ppi.aProfileItemParameters[0] as ProfileItemParameter;
                    var t1 = ppi.aProfileItemParameters[1] as ProfileItemParameter;
                    var offset = ppi.aProfileItemParameters[3] as ProfileItemParameter;
                    var rise = ppi.aProfileItemParameters[5] as ProfileItemParameter;

                    double H1 = DoubleConverter.ToDouble(h1.Value);
                    double T1 = DoubleConverter.ToDouble(t1.Value);
                    double OFFSET = DoubleConverter.ToDouble(offset.Value);
                    // The angle passed to the factory is computed from the rise and the offset,
                    // with the rise as the first argument.
                    double angle = AngleCalculator.Calculate(DoubleConverter.ToDouble(rise.Value), OFFSET);

                    CrossSectionFactory.CreateColdFormedAngle(parameter, angle, H1, T1, 0.001, false);
                    break;
            }

            return parameter;
        }
    }
}
