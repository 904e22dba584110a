/*
 * Builds named cross-section objects from Tekla catalog profile items, one factory method per
 * profile shape. Each method reads raw dimensions, either from the keyed collection returned by
 * ReadProfileParameters or from the parametric item's parameter list by position or by name. It
 * converts every dimension with UnitExtensions.ToMetres and replaces zero or tiny values with
 * fixed minimums. It then hands the values to helper calls that fill a CrossSectionParameter, or,
 * for outlines, assembles a rectangular region inside a CrossSectionComponent. The methods share
 * no mutable state, only the key and tolerance constants of the partial class.
 */
namespace App.Singletons
{
    using System;
    using SyneLin.OpenModel.CrossSection;
    using SyneLin.OpenModel.Geometry2D;
    using Tekla.Structures.Catalogs;

    internal static partial class ProfileSectionFactory
    {
        internal static CrossSection CreateCircleSection(LibraryProfileItem profileItem)
        {
            // Each value is unboxed with a (double) cast, so an entry stored as any other boxed
            // type throws InvalidCastException.
            var parameters = ReadProfileParameters(profileItem);

            var csPar = new CrossSectionParameter();
            csPar.Name = profileItem.ProfileName;

            double thickness = UnitExtensions.ToMetres((double)parameters[ThicknessKey]);

            // A thickness below ComparisonTolerance, including zero or a negative value, becomes
            // 0.0051; a thickness of exactly the tolerance is kept.
            thickness = ((thickness >= ComparisonTolerance)) ? thickness : 0.0051;

            InstanceHolder0422.c949c1f9717b25ab294829b24496140f0(csPar, thickness);

            return csPar;
        }

        internal static CrossSection CreateTubeSection2(LibraryProfileItem profileItem)
        {
            var parameters = ReadProfileParameters(profileItem);

            var csPar = new CrossSectionParameter();
            csPar.Name = profileItem.ProfileName;

            // get dimensions
            double houtdim = UnitExtensions.ToMetres((double)parameters[FirstParameterKey]);
            // The keys do not follow the variable names: FirstParameterKey feeds the outer height,
            // ProfileWidthKey the outer width, FlangeWidthKey feeds d, and FourthParameterKey
            // feeds sthic.
            double boutdim = UnitExtensions.ToMetres((double)parameters[ProfileWidthKey]);
            double d = UnitExtensions.ToMetres((double)parameters[FlangeWidthKey]);
            double sthic = UnitExtensions.ToMetres((double)parameters[FourthParameterKey]);
            double innerRadiusS = UnitExtensions.ToMetres((double)parameters[FlangeThicknessKey]);
            double innerRadiusB = UnitExtensions.ToMetres((double)parameters[EleventhParameterKey]);
            // cornerR is fixed rather than read from the profile, and it goes to the helper
            // together with two further 0.00001 literals and false.
            double cornerR = 0.00001;
            // Both inner radii are raised to at least 0.001 m; because the test is strict, 0.0005
            // becomes 0.001 and 0.001 stays 0.001.
            innerRadiusS = innerRadiusS > 0.001 ? innerRadiusS : 0.001; //min value
            innerRadiusB = innerRadiusB > 0.001 ? innerRadiusB : 0.001; //min value

            // set dimensions
            Sentinel119.c949c1f9717b25ab294829b24496140f0(csPar, boutdim, houtdim, d, sthic, innerRadiusS, innerRadiusB, cornerR, 0.00001, 0.00001, false);

            return csPar;
        }

        internal static CrossSection CreateParametricBarSection(LibraryProfileItem profileItem, ParametricProfileItem parametricItem)
        {
            var csPar = new CrossSectionParameter();
            csPar.Name = profileItem.ProfileName;

            // Parameters are taken by position; if an element is not a ProfileItemParameter, the
            // as cast yields null and reading Value throws NullReferenceException.
            ProfileItemParameter hout = parametricItem.aProfileItemParameters[0] as ProfileItemParameter;
            ProfileItemParameter hin = parametricItem.aProfileItemParameters[1] as ProfileItemParameter;
            double maxHeight = UnitExtensions.ToMetres(hout.Value);
            double minHeight = UnitExtensions.ToMetres(hin.Value);

            // Only the outer height is halved, so hout 200 mm and hin 100 mm both arrive as 0.1.
            InstanceHolder0734.c949c1f9717b25ab294829b24496140f0(csPar, 0.5 * maxHeight, minHeight);
            return csPar;
        }

        internal static CrossSection CreateSubTypeSection(LibraryProfileItem profileItem, ParametricProfileItem parametricItem, ProfileItem.ProfileItemSubTypeEnum subType)
        {
            var csPar = new CrossSectionParameter();
            csPar.Name = profileItem.ProfileName;
            double d;
            double tw;
            double bf;
            double tft;

            // Unequal-leg angles supply four positional parameters, mapped in order to tft, bf, d
            // and tw.
            if (subType == ProfileItem.ProfileItemSubTypeEnum.PROFILE_L_UNEQUAL_LEGS)
            {
                ProfileItemParameter hout = parametricItem.aProfileItemParameters[0] as ProfileItemParameter;
                ProfileItemParameter wout = parametricItem.aProfileItemParameters[1] as ProfileItemParameter;
                ProfileItemParameter thic = parametricItem.aProfileItemParameters[2] as ProfileItemParameter;
                ProfileItemParameter tic = parametricItem.aProfileItemParameters[3] as ProfileItemParameter;

                tft = UnitExtensions.ToMetres(hout.Value);
                bf = UnitExtensions.ToMetres(wout.Value);
                d = UnitExtensions.ToMetres(thic.Value);
                tw = UnitExtensions.ToMetres(tic.Value);
            }
            else
            {
                double dd;
                ProfileItemParameter thic = parametricItem.aProfileItemParameters[0] as ProfileItemParameter;
                ProfileItemParameter tic = parametricItem.aProfileItemParameters[1] as ProfileItemParameter;

                dd = UnitExtensions.ToMetres(thic.Value);
                d = UnitExtensions.ToMetres(tic.Value);
                // The other subtypes supply two values: thic = 50 mm and tic = 5 mm give dd 0.05,
                // d 0.005, tw 0.01 and bf = tft = 0.05.
                tw = 2 * d;
                bf = dd;
                tft = dd;
            }

            // tw is passed twice, followed by a literal 0.0.
            InstanceHolder0943.c949c1f9717b25ab294829b24496140f0(csPar, tft, bf, d, tw, tw, 0.0);

            return csPar;
        }

        internal static CrossSection CreateRoundBarSection(LibraryProfileItem profileItem, ParametricProfileItem parametricItem, ProfileItem.ProfileItemSubTypeEnum subType)
        {
            var csPar = new CrossSectionParameter();
            csPar.Name = profileItem.ProfileName;

            double thic = UnitExtensions.ToMetres((parametricItem.aProfileItemParameters[0] as ProfileItemParameter).Value);

            // Unlike the circle case, a value exactly equal to ComparisonTolerance is also
            // replaced, and so is NaN.
            if (!(thic > ComparisonTolerance))
            {
                thic = 0.0051;
            }

            InstanceHolder0422.c949c1f9717b25ab294829b24496140f0(csPar, thic);

            return csPar;
        }

        internal static CrossSection CreateOutlineSection(LibraryProfileItem profileItem, ParametricProfileItem parametricItem, ProfileItem.ProfileItemSubTypeEnum subType)
        {
            ProfileItemParameter wout = parametricItem.aProfileItemParameters[0] as ProfileItemParameter;
            ProfileItemParameter hout = parametricItem.aProfileItemParameters[1] as ProfileItemParameter;

            double hw = 0;
            double bw = 0;

            // The first parameter becomes the width when its name check against ProfileWidthKey
            // passes, otherwise the height. The second becomes the height on FirstParameterKey,
            // otherwise the width. If both land on the same dimension, the second overwrites it
            // and the other stays 0.
            if (Sentinel067.c949c1f9717b25ab294829b24496140f0(InstanceHolder0832.c4b4a9b57e2cf43911d0d352e2916ab93(wout), ProfileWidthKey))
            {
                bw = UnitExtensions.ToMetres(wout.Value);
            }
            else
            {
                hw = UnitExtensions.ToMetres(wout.Value);
            }

            if (Sentinel067.c949c1f9717b25ab294829b24496140f0(InstanceHolder0832.c4b4a9b57e2cf43911d0d352e2916ab93(hout), FirstParameterKey))
            {
                hw = UnitExtensions.ToMetres(hout.Value);
            }
            else
            {
                bw = UnitExtensions.ToMetres(hout.Value);
            }

            var sliceShape = new Region2D();
            //profile shape
            var cw = new PolyLine2D();
            sliceShape.Outline = cw;

            //profile dimensions
            double dw2 = hw * 0.5;
            double bw2 = bw * 0.5;

            //add first line
            cw.StartPoint = new Point2D { X = -dw2, Y = -bw2 };

            //add line segments
            cw.Segments.Add(new LineSegment2D { EndPoint = new Point2D { X = -dw2, Y = bw2 } });
            cw.Segments.Add(new LineSegment2D { EndPoint = new Point2D { X = dw2, Y = bw2 } });
            cw.Segments.Add(new LineSegment2D { EndPoint = new Point2D { X = dw2, Y = -bw2 } });

            if (cw.Segments.Count > 0)
            {
                // This compares object identity, not coordinates, so a last endpoint that only
                // shares the start's coordinates still gets a closing segment back to StartPoint.
                if (!ReferenceEquals(cw.StartPoint, cw.Segments[cw.Segments.Count - 1].EndPoint))
                {
                    //add last line segment
                    var cwL = new LineSegment2D();
                    cwL.EndPoint = cw.StartPoint;
                    cw.Segments.Add(cwL);
                }
            }

            //CssPlate
            var cssP = new CssComponent();
            SingletonHolder112.c4b4a9b57e2cf43911d0d352e2916ab93(cssP, 0);
            //shape
            SelfHolder015.c4b4a9b57e2cf43911d0d352e2916ab93(cssP, sliceShape);
            Holder0422.c4b4a9b57e2cf43911d0d352e2916ab93(cssP, 1);

            //component
            var chsCSS = new CrossSectionComponent();
            // The name is set on the wrapping component, not on the single plate component it
            // holds.
            chsCSS.Components.Add(cssP);
            chsCSS.Name = profileItem.ProfileName;

            return chsCSS;
        }

        internal static CrossSection ReadParametricSection(LibraryProfileItem profileItem, ParametricProfileItem parametricItem, ProfileItem.ProfileItemSubTypeEnum subType)
        {
            var csPar = new CrossSectionParameter();
            csPar.Name = profileItem.ProfileName;

            double bf = 0;
            double tft = 0;
            double d = 0;
            double bfi = 0;

            // foreach casts every element explicitly, so a parameter that is not a
            // ProfileItemParameter throws InvalidCastException instead of being skipped.
            foreach (ProfileItemParameter cpar in parametricItem.aProfileItemParameters)
            {
                // Each parameter name is tested against four resource strings in turn and the
                // first match wins. Unmatched parameters are ignored, so their dimensions stay 0.
                // If a name repeats, the last value is kept.
                if (Sentinel067.c949c1f9717b25ab294829b24496140f0(InstanceHolder0832.c4b4a9b57e2cf43911d0d352e2916ab93(cpar), ResourceStrings.c1e8a1deb8085032983d832a564241871(7357)))
                {
                    bf = UnitExtensions.ToMetres(cpar.Value);
                }
                else if (Sentinel067.c949c1f9717b25ab294829b24496140f0(InstanceHolder0832.c4b4a9b57e2cf43911d0d352e2916ab93(cpar), ResourceStrings.c1e8a1deb8085032983d832a564241871(7380)))
                {
                    bfi = UnitExtensions.ToMetres(cpar.Value);
                }
                else if (Sentinel067.c949c1f9717b25ab294829b24496140f0(InstanceHolder0832.c4b4a9b57e2cf43911d0d352e2916ab93(cpar), ResourceStrings.c1e8a1deb8085032983d832a564241871(7401)))
                {
                    d = UnitExtensions.ToMetres(cpar.Value);
                }
                else if (Sentinel067.c949c1f9717b25ab294829b24496140f0(InstanceHolder0832.c4b4a9b57e2cf43911d0d352e2916ab93(cpar), ResourceStrings.c1e8a1deb8085032983d832a564241871(7424)))
                {
                    tft = UnitExtensions.ToMetres(cpar.Value);
                }
            }

            SingletonHolder0132.c4b4a9b57e2cf43911d0d352e2916ab93(csPar, Math.PI);
            // The dimensions are passed in the order bfi, bf, d, tft, which differs from the order
            // they are matched in the loop.
            Holder121.c949c1f9717b25ab294829b24496140f0(csPar, bfi, bf, d, tft);

            return csPar;
        }
    }
}
