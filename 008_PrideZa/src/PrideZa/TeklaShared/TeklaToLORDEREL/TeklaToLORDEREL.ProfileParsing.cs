/*
 * Turns catalog library profiles into SyneLin OpenModel cross-section parameters, with one builder
 * method per profile shape. Each builder creates a CrossSectionParameter, takes the next id from
 * the shared nextParameterId counter, links the given material and copies the profile name. It
 * then reads numeric entries from the parameter Hashtable, scales them by 0.001 and passes them to
 * a CrossSectionFactory fill method. The height and width passed by ref are overwritten, so the
 * caller gets the overall dimensions alongside the returned section. The parametric builder takes
 * its values from a ParametricProfileItem instead of the Hashtable.
 */
using System;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using Tekla.Structures.Catalogs;
using System.Collections;
namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
    using global::PrideZa.TeklaShared.TeklaToLORDEREL;

    public partial class TeklaToLORDEREL
    {
        private SyneLin.OpenModel.CrossSection.CrossSection BuildDoubleWebSection(LibraryProfileItem teklaLibraryProfileItem, Hashtable teklaLibraryProfileItemParameters, Material crossSectionMaterial, ref double height, ref double width)
        {
            CrossSectionParameter crossSection = new CrossSectionParameter();
            // Post-increment hands this section the current counter value and advances the shared
            // counter, so every builder call uses up one id, whichever builder runs.
            crossSection.Id = nextParameterId++;
            crossSection.Material = new ReferenceElement(crossSectionMaterial);
            crossSection.Name = teklaLibraryProfileItem.ProfileName;

            // The explicit (double) cast unboxes the Hashtable entry, so it must hold a boxed
            // double. A missing key gives null and a NullReferenceException, and a boxed int
            // throws InvalidCastException. Every value is multiplied by 0.001, so 300 becomes 0.3.
            height = (double)teklaLibraryProfileItemParameters[GradeAttributeName] * 0.001;
            width = (double)teklaLibraryProfileItemParameters[HeightKey] * 0.001;
            var tw = (double)teklaLibraryProfileItemParameters[TypeAttributeName] * 0.001;
            var tf = (double)teklaLibraryProfileItemParameters[DiameterAttributeName] * 0.001;
            const int weldedSubType = 1002;
            // The subtype is compared as an int against 1002. Only that subtype takes the
            // FillWeldedI branch.
            if ((int)teklaLibraryProfileItem.ProfileItemSubType == weldedSubType)
            {
                // Two web thicknesses are taken off the width before the fill. For example, width
                // 0.3 and tw 0.01 give 0.28. The reduced value is also what the caller gets back
                // through ref.
                width = width - tw * 2;
                CrossSectionFactory.FillWeldedI(crossSection, height, width, tf, tw);
            }
            else
            {
                double r1 = (double)teklaLibraryProfileItemParameters[AreaAttributeName] * 0.001;
                double r2 = (double)teklaLibraryProfileItemParameters[TaperKey] * 0.001;
                // The radii r1 and r2 are read only on this branch. The welded branch never reads
                // those Hashtable keys, so it does not need them.
                CrossSectionFactory.FillShapeI(crossSection, height, width, tf, tw, r1, 0.001, r2);
            }

            return crossSection;
        }

        private SyneLin.OpenModel.CrossSection.CrossSection BuildSolidSection(LibraryProfileItem teklaLibraryProfileItem, Hashtable teklaLibraryProfileItemParameters, Material crossSectionMaterial, ref double height, ref double width)
        {
            CrossSectionParameter crossSection = new CrossSectionParameter();
            crossSection.Id = nextParameterId++;
            crossSection.Material = new ReferenceElement(crossSectionMaterial);
            crossSection.Name = teklaLibraryProfileItem.ProfileName;

            height = (double)teklaLibraryProfileItemParameters[GradeAttributeName] * 0.001;
            width = (double)teklaLibraryProfileItemParameters[HeightKey] * 0.001;
            double tw = (double)teklaLibraryProfileItemParameters[TypeAttributeName] * 0.001;
            double tf = (double)teklaLibraryProfileItemParameters[DiameterAttributeName] * 0.001;
            double r1 = (double)teklaLibraryProfileItemParameters[AreaAttributeName] * 0.001;
            double r2 = (double)teklaLibraryProfileItemParameters[TaperKey] * 0.001;
            CrossSectionFactory.FillShapeT(crossSection, height, width, tf, tw, r1, 0.001, r2, false);

            return crossSection;
        }

        private SyneLin.OpenModel.CrossSection.CrossSection BuildAngleSection(LibraryProfileItem teklaLibraryProfileItem, Hashtable teklaLibraryProfileItemParameters, Material crossSectionMaterial, ref double height, ref double width)
        {
            CrossSectionParameter crossSection = new CrossSectionParameter();
            crossSection.Id = nextParameterId++;
            crossSection.Material = new ReferenceElement(crossSectionMaterial);
            crossSection.Name = teklaLibraryProfileItem.ProfileName;

            height = (double)teklaLibraryProfileItemParameters[GradeAttributeName] * 0.001;
            width = (double)teklaLibraryProfileItemParameters[HeightKey] * 0.001;

            // A single thickness t is read and passed once to FillShapeL, so the shape is built
            // from one thickness value.
            var t = (double)teklaLibraryProfileItemParameters[FlangeThicknessKey] * 0.001;
            _ = (double)teklaLibraryProfileItemParameters[LengthAttributeName];
            var r1 = (double)teklaLibraryProfileItemParameters[AreaAttributeName] * 0.001;
            var r2 = (double)teklaLibraryProfileItemParameters[TaperKey] * 0.001;
            // The 0.001 literal goes between r2 and the two false flags.
            CrossSectionFactory.FillShapeL(crossSection, height, width, t, r1, r2, 0.001, false, false);

            return crossSection;
        }

        private SyneLin.OpenModel.CrossSection.CrossSection BuildPlateSection(LibraryProfileItem teklaLibraryProfileItem, Hashtable teklaLibraryProfileItemParameters, Material crossSectionMaterial, ref double height, ref double width)
        {
            CrossSectionParameter crossSection = new CrossSectionParameter();
            crossSection.Id = nextParameterId++;
            crossSection.Material = new ReferenceElement(crossSectionMaterial);
            crossSection.Name = teklaLibraryProfileItem.ProfileName;

            // Only width and height are set here. Both come from the same keys that the other
            // builders use, but in the opposite order, with width read first.
            width = (double)teklaLibraryProfileItemParameters[HeightKey] * 0.001;
            _ = (double)teklaLibraryProfileItemParameters[SecondaryGradeCodeName];
            _ = (double)teklaLibraryProfileItemParameters[SlopeKey];
            height = (double)teklaLibraryProfileItemParameters[GradeAttributeName] * 0.001;

            return crossSection;
        }

        private SyneLin.OpenModel.CrossSection.CrossSection BuildTubeSection(LibraryProfileItem teklaLibraryProfileItem, Hashtable teklaLibraryProfileItemParameters, Material crossSectionMaterial, ref double height, ref double width)
        {
            CrossSectionParameter crossSection = new CrossSectionParameter();
            crossSection.Id = nextParameterId++;
            crossSection.Material = new ReferenceElement(crossSectionMaterial);
            crossSection.Name = teklaLibraryProfileItem.ProfileName;

            width = (double)teklaLibraryProfileItemParameters[HeightKey] * 0.001;
            const int squareTubeSubType = 8001;
            // For subtype 8001 the height copies the width, so the GradeAttributeName entry is not
            // read. Every other subtype reads its own height.
            if ((int)teklaLibraryProfileItem.ProfileItemSubType == squareTubeSubType)
                height = width;
            else
                height = (double)teklaLibraryProfileItemParameters[GradeAttributeName] * 0.001;

            var fh = (double)teklaLibraryProfileItemParameters[SecondaryGradeCodeName] * 0.001;
            var wh = (double)teklaLibraryProfileItemParameters[LengthKey] * 0.001;
            // The inner dimension is wh minus fh, with a floor of 0.001. For example, wh 0.01 and
            // fh 0.008 give 0.002, while equal values give 0 and are raised to 0.001.
            var cH = wh - fh > 0.001 ? wh - fh : 0.001;
            // cB is also kept at 0.001 or more, so a zero or negative wh still passes 0.001 to the
            // factory.
            var cB = wh > 0.001 ? wh : 0.001;
            // FillShapeRHS takes width before height, the opposite of the ref parameter order.
            CrossSectionFactory.FillShapeRHS(crossSection, width, height, fh, cH, cB, 0.001);

            return crossSection;
        }

        private SyneLin.OpenModel.CrossSection.CrossSection BuildBarSection(LibraryProfileItem teklaLibraryProfileItem, Hashtable teklaLibraryProfileItemParameters, Material crossSectionMaterial, ref double height, ref double width)
        {
            CrossSectionParameter crossSection = new CrossSectionParameter();
            crossSection.Id = nextParameterId++;
            crossSection.Material = new ReferenceElement(crossSectionMaterial);
            crossSection.Name = teklaLibraryProfileItem.ProfileName;

            // The outer size comes from CatalogKeyName, and width is made equal to it, so the
            // caller sees a square bounding size.
            height = (double)teklaLibraryProfileItemParameters[CatalogKeyName] * 0.001;
            var t = (double)teklaLibraryProfileItemParameters[GradeCodeName] * 0.001;
            width = height;
            // Half of the height goes to FillCHSPar together with t. For example, a height of 0.2
            // gives 0.1.
            CrossSectionFactory.FillCHSPar(crossSection, 0.5 * height, t);

            return crossSection;
        }

        private SyneLin.OpenModel.CrossSection.CrossSection BuildRoundBarSection(LibraryProfileItem teklaLibraryProfileItem, Hashtable teklaLibraryProfileItemParameters, Material crossSectionMaterial, ref double height, ref double width)
        {
            CrossSectionParameter crossSection = new CrossSectionParameter();
            crossSection.Id = nextParameterId++;
            crossSection.Material = new ReferenceElement(crossSectionMaterial);
            crossSection.Name = teklaLibraryProfileItem.ProfileName;

            height = (double)teklaLibraryProfileItemParameters[HeightKey] * 0.001;
            width = (double)teklaLibraryProfileItemParameters[GradeAttributeName] * 0.001;
            // The rectangle is filled with height then width, and then turned by PI/2, a quarter
            // turn. The ref height and width stay unrotated.
            CrossSectionFactory.FillRectangle(crossSection, height, width);
            crossSection.CrossSectionRotation = Math.PI / 2;

            return crossSection;
        }

        private SyneLin.OpenModel.CrossSection.CrossSection BuildRoundTubeSection(LibraryProfileItem teklaLibraryProfileItem, Hashtable teklaLibraryProfileItemParameters, Material crossSectionMaterial, ref double height, ref double width)
        {
            CrossSectionParameter crossSection = new CrossSectionParameter();
            crossSection.Id = nextParameterId++;
            crossSection.Material = new ReferenceElement(crossSectionMaterial);
            crossSection.Name = teklaLibraryProfileItem.ProfileName;

            // One value sets the diameter passed to FillCircle and both ref dimensions.
            height = (double)teklaLibraryProfileItemParameters[CatalogKeyName] * 0.001;
            width = height;
            CrossSectionFactory.FillCircle(crossSection, height);

            return crossSection;
        }

        private SyneLin.OpenModel.CrossSection.CrossSection BuildWeldedBoxSection(LibraryProfileItem teklaLibraryProfileItem, Hashtable teklaLibraryProfileItemParameters, Material crossSectionMaterial, ref double height, ref double width)
        {
            CrossSectionParameter crossSection = new CrossSectionParameter();
            crossSection.Id = nextParameterId++;
            crossSection.Material = new ReferenceElement(crossSectionMaterial);
            crossSection.Name = teklaLibraryProfileItem.ProfileName;

            height = (double)teklaLibraryProfileItemParameters[GradeAttributeName] * 0.001;
            width = (double)teklaLibraryProfileItemParameters[HeightKey] * 0.001;

            var tf = (double)teklaLibraryProfileItemParameters[DiameterAttributeName] * 0.001;
            var tw = (double)teklaLibraryProfileItemParameters[TypeAttributeName] * 0.001;
            var r1 = (double)teklaLibraryProfileItemParameters[AreaAttributeName] * 0.001;
            var r = (double)teklaLibraryProfileItemParameters[TaperKey] * 0.001;
            // TOL is passed three times, after r1 and r.
            const double TOL = 0.00001;

            // Both radii are raised to at least 0.001 before the fill, so a zero from the catalog
            // becomes 0.001. Values already above 0.001 are kept.
            r1 = r1 > 0.001 ? r1 : 0.001;
            r = r > 0.001 ? r : 0.001;
            CrossSectionFactory.FillShapeU(crossSection, height, width, tf, tw, r1, r, TOL, TOL, TOL, false);

            return crossSection;
        }

        /// <summary>
        /// Unlike the other builders, the dimensions come from the tapFlangeParams item. The
        /// Hashtable argument is not read here.
        /// </summary>
        private SyneLin.OpenModel.CrossSection.CrossSection BuildParametricSection(LibraryProfileItem teklaLibraryProfileItem, Hashtable teklaLibraryProfileItemParameters, Material crossSectionMaterial, ParametricProfileItem tapFlangeParams, ref double height, ref double width)
        {
            CrossSectionParameter crossSection = new CrossSectionParameter();
            crossSection.Id = nextParameterId++;
            crossSection.Material = new ReferenceElement(crossSectionMaterial);
            crossSection.Name = teklaLibraryProfileItem.ProfileName;

            // The first two entries of aProfileItemParameters must be present. The as casts give
            // null for entries of another type, and reading Value from null then throws
            // NullReferenceException.
            ProfileItemParameter param0 = tapFlangeParams.aProfileItemParameters[0] as ProfileItemParameter;
            ProfileItemParameter param1 = tapFlangeParams.aProfileItemParameters[1] as ProfileItemParameter;
            double tapAngleFlange = param0.Value * 0.001;
            double tapAngleWeb = param1.Value * 0.001;
            // Height and width both come from the first parameter. The second parameter only
            // reaches FillCHSPar.
            height = tapAngleFlange;
            width = tapAngleFlange;
            // As in BuildBarSection, half of the outer size goes to FillCHSPar. For example, a
            // first value of 200 gives 0.2, so 0.1 is passed.
            CrossSectionFactory.FillCHSPar(crossSection, tapAngleFlange * 0.5, tapAngleWeb);
            return crossSection;
        }
    }
}
