/*
 * Builds cross-section objects for the target model from Tekla parametric catalog profiles. Each
 * of the five private builders follows the same path: it creates a CrossSectionParameter, takes
 * its key from the shared counter, attaches the converted material and the catalog profile name,
 * and reads catalog parameters by position. It then scales each value by 0.001, writes height and
 * width back to the caller through the ref arguments, and hands the values to a helper on
 * Singletons that sets the geometry. The only state the builders share is nextParameterId, so the
 * order of calls decides which key each section gets.
 */
using System.Collections;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using SyneLin.Osm.Tekla;
using PrideZa.TeklaShared.Common;
using PrideZa.TeklaShared.Logging;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
    public partial class TeklaToLORDEREL : ITeklaReader
    {

        /// <summary>
        /// Key source shared by every builder in this part of the class; each call takes the
        /// current value and leaves the field one higher, so sections built by one reader instance
        /// get distinct, rising keys.
        /// </summary>
        private int nextParameterId;

        /// <summary>
        /// Reads four positional parameters: index 0 becomes the width, index 3 the height, and
        /// indexes 1 and 2 go to the geometry helper unchanged apart from scaling. Height and width
        /// are written through ref so the caller gets the same scaled values the section was built
        /// from.
        /// </summary>
        private CrossSection CreateProfileSection(Tekla.Structures.Catalogs.LibraryProfileItem profileItem, Hashtable parameterValues,
          Material material,
          Tekla.Structures.Catalogs.ParametricProfileItem pPI, Tekla.Structures.Catalogs.ProfileItem.ProfileItemSubTypeEnum pisType, ref double height, ref double width)
        {
            CrossSectionParameter csp = new CrossSectionParameter();

            // Post-increment: with the counter at 5, this section gets key 5 and the next builder
            // call gets 6.
            csp.Key = nextParameterId++;
            csp.AddMaterial(material.ConvertTekla());
            csp.CrossSectionName = profileItem.ProfileName;

            Tekla.Structures.Catalogs.ProfileItemParameter parameter0 = pPI.Parameters.GetItem(0) as Tekla.Structures.Catalogs.ProfileItemParameter;
            Tekla.Structures.Catalogs.ProfileItemParameter parameter1 = pPI.Parameters.GetItem(1) as Tekla.Structures.Catalogs.ProfileItemParameter;
            Tekla.Structures.Catalogs.ProfileItemParameter parameter2 = pPI.Parameters.GetItem(2) as Tekla.Structures.Catalogs.ProfileItemParameter;
            Tekla.Structures.Catalogs.ProfileItemParameter parameter3 = pPI.Parameters.GetItem(3) as Tekla.Structures.Catalogs.ProfileItemParameter;

            // Every catalog value is multiplied by 0.001 before use, so a parameter of 300 becomes
            // 0.3 here and in the ref output.
            width = ParametersTreatment.GetDoubleTeklaValue(parameter0) * 0.001;
            double value1 = ParametersTreatment.GetDoubleTeklaValue(parameter1) * 0.001;
            double value2 = ParametersTreatment.GetDoubleTeklaValue(parameter2) * 0.001;
            height = ParametersTreatment.GetDoubleTeklaValue(parameter3) * 0.001;

            // Argument order is width, height, then the two middle parameters; the other builders
            // pass height before width, so keep each order as written.
            Singletons.DefaultHolder109.Invoke(csp, width, height, value1, value2);

            return csp;
        }

        /// <summary>
        /// Same steps as CreateProfileSection, but it reads five parameters and does not take the
        /// height straight from the catalog.
        /// </summary>
        private CrossSection CreateProfileSectionWithDepth(Tekla.Structures.Catalogs.LibraryProfileItem profileItem, Hashtable parameterValues,
          Material material,
          Tekla.Structures.Catalogs.ParametricProfileItem pPI, Tekla.Structures.Catalogs.ProfileItem.ProfileItemSubTypeEnum pisType, ref double height, ref double width)
        {
            CrossSectionParameter csp = new CrossSectionParameter();

            csp.Key = nextParameterId++;
            csp.AddMaterial(material.ConvertTekla());
            csp.CrossSectionName = profileItem.ProfileName;

            Tekla.Structures.Catalogs.ProfileItemParameter parameter0 = pPI.Parameters.GetItem(0) as Tekla.Structures.Catalogs.ProfileItemParameter;
            Tekla.Structures.Catalogs.ProfileItemParameter parameter1 = pPI.Parameters.GetItem(1) as Tekla.Structures.Catalogs.ProfileItemParameter;
            Tekla.Structures.Catalogs.ProfileItemParameter parameter2 = pPI.Parameters.GetItem(2) as Tekla.Structures.Catalogs.ProfileItemParameter;
            Tekla.Structures.Catalogs.ProfileItemParameter parameter3 = pPI.Parameters.GetItem(3) as Tekla.Structures.Catalogs.ProfileItemParameter;
            Tekla.Structures.Catalogs.ProfileItemParameter parameter4 = pPI.Parameters.GetItem(4) as Tekla.Structures.Catalogs.ProfileItemParameter;

            width = ParametersTreatment.GetDoubleTeklaValue(parameter0) * 0.001;
            double value1 = ParametersTreatment.GetDoubleTeklaValue(parameter1) * 0.001;
            double value2 = ParametersTreatment.GetDoubleTeklaValue(parameter2) * 0.001;
            double value3 = ParametersTreatment.GetDoubleTeklaValue(parameter3) * 0.001;
            double value4 = ParametersTreatment.GetDoubleTeklaValue(parameter4) * 0.001;

            // Height is derived from the fifth and fourth parameters, passed in that order. Index
            // 3 here is an input to this derivation, not the height as in CreateProfileSection.
            height = Singletons.AngleCalculator.Invoke(value4, value3);

            Singletons.DefaultHolder109.Invoke(csp, width, height, value1, value2);

            return csp;
        }

        /// <summary>
        /// Reads the same four indexes with the same meaning as CreateProfileSection, but builds
        /// the geometry through a different helper.
        /// </summary>
        private CrossSection CreateProfileSectionWithFillet(Tekla.Structures.Catalogs.LibraryProfileItem profileItem, Hashtable parameterValues,
          Material material,
          Tekla.Structures.Catalogs.ParametricProfileItem pPI, Tekla.Structures.Catalogs.ProfileItem.ProfileItemSubTypeEnum pisType, ref double height, ref double width)
        {
            CrossSectionParameter csp = new CrossSectionParameter();

            csp.Key = nextParameterId++;
            csp.AddMaterial(material.ConvertTekla());
            csp.CrossSectionName = profileItem.ProfileName;

            Tekla.Structures.Catalogs.ProfileItemParameter parameter0 = pPI.Parameters.GetItem(0) as Tekla.Structures.Catalogs.ProfileItemParameter;
            Tekla.Structures.Catalogs.ProfileItemParameter parameter1 = pPI.Parameters.GetItem(1) as Tekla.Structures.Catalogs.ProfileItemParameter;
            Tekla.Structures.Catalogs.ProfileItemParameter parameter2 = pPI.Parameters.GetItem(2) as Tekla.Structures.Catalogs.ProfileItemParameter;
            Tekla.Structures.Catalogs.ProfileItemParameter parameter3 = pPI.Parameters.GetItem(3) as Tekla.Structures.Catalogs.ProfileItemParameter;

            width = ParametersTreatment.GetDoubleTeklaValue(parameter0) * 0.001;
            double value1 = ParametersTreatment.GetDoubleTeklaValue(parameter1) * 0.001;
            double value2 = ParametersTreatment.GetDoubleTeklaValue(parameter2) * 0.001;
            height = ParametersTreatment.GetDoubleTeklaValue(parameter3) * 0.001;

            // Height comes before width in this call, and the fixed 0.001 and false sit between
            // and after the two middle parameters.
            Singletons.SingletonHolder0942.Invoke(csp, height, width, value1, 0.001, value2, false);

            return csp;
        }

        /// <summary>
        /// Reads only three parameters: index 0 is the width, index 1 the single thickness and
        /// index 2 the height.
        /// </summary>
        private CrossSection CreateRectangularSection(Tekla.Structures.Catalogs.LibraryProfileItem profileItem, Hashtable parameterValues,
          Material material,
          Tekla.Structures.Catalogs.ParametricProfileItem pPI, Tekla.Structures.Catalogs.ProfileItem.ProfileItemSubTypeEnum pisType, ref double height, ref double width)
        {
            CrossSectionParameter csp = new CrossSectionParameter();

            csp.Key = nextParameterId++;
            csp.AddMaterial(material.ConvertTekla());
            csp.CrossSectionName = profileItem.ProfileName;

            Tekla.Structures.Catalogs.ProfileItemParameter parameter0 = pPI.Parameters.GetItem(0) as Tekla.Structures.Catalogs.ProfileItemParameter;
            Tekla.Structures.Catalogs.ProfileItemParameter parameter1 = pPI.Parameters.GetItem(1) as Tekla.Structures.Catalogs.ProfileItemParameter;
            Tekla.Structures.Catalogs.ProfileItemParameter parameter2 = pPI.Parameters.GetItem(2) as Tekla.Structures.Catalogs.ProfileItemParameter;

            width = ParametersTreatment.GetDoubleTeklaValue(parameter0) * 0.001;
            double thickness = ParametersTreatment.GetDoubleTeklaValue(parameter1) * 0.001;
            height = ParametersTreatment.GetDoubleTeklaValue(parameter2) * 0.001;

            // Height again comes before width, followed by the one thickness, a fixed 0.001 and
            // false.
            Singletons.SentinelHolder104.Invoke(csp, height, width, thickness, 0.001, false);

            return csp;
        }

        /// <summary>
        /// Channel layout by index: 0 is the height, 1 the overall width, 2 the web thickness and 3
        /// the flange thickness. The width returned through ref is reduced by the two flange
        /// thicknesses.
        /// </summary>
        private CrossSection CreateChannelSection(Tekla.Structures.Catalogs.LibraryProfileItem profileItem, Hashtable parameterValues,
          Material material,
          Tekla.Structures.Catalogs.ParametricProfileItem pPI, Tekla.Structures.Catalogs.ProfileItem.ProfileItemSubTypeEnum pisType, ref double height, ref double width)
        {
            CrossSectionParameter csp = new CrossSectionParameter();

            csp.Key = nextParameterId++;
            csp.AddMaterial(material.ConvertTekla());
            csp.CrossSectionName = profileItem.ProfileName;

            Tekla.Structures.Catalogs.ProfileItemParameter parameter0 = pPI.Parameters.GetItem(0) as Tekla.Structures.Catalogs.ProfileItemParameter;
            Tekla.Structures.Catalogs.ProfileItemParameter parameter1 = pPI.Parameters.GetItem(1) as Tekla.Structures.Catalogs.ProfileItemParameter;
            Tekla.Structures.Catalogs.ProfileItemParameter parameter2 = pPI.Parameters.GetItem(2) as Tekla.Structures.Catalogs.ProfileItemParameter;
            Tekla.Structures.Catalogs.ProfileItemParameter parameter3 = pPI.Parameters.GetItem(3) as Tekla.Structures.Catalogs.ProfileItemParameter;

            height = ParametersTreatment.GetDoubleTeklaValue(parameter0) * 0.001;
            double webThickness = ParametersTreatment.GetDoubleTeklaValue(parameter2) * 0.001;
            width = ParametersTreatment.GetDoubleTeklaValue(parameter1) * 0.001;
            double flangeThickness = ParametersTreatment.GetDoubleTeklaValue(parameter3) * 0.001;
            // The catalog width loses two flange thicknesses. For a width of 100 and a flange
            // thickness of 10, the result is 0.1 - 2 × 0.01 = 0.08, and the caller also receives
            // this reduced width.
            width = width - flangeThickness * 2;

            // Height is passed twice and flange thickness twice, so both positions in each pair
            // get the same value.
            Singletons.InstanceHolder95.Invoke(csp, height, height, width, webThickness, flangeThickness, flangeThickness);

            return csp;
        }

    }
}
