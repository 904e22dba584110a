/*
 * Builds composite beam cross-sections for six shape variants from a CrossSectionParameter. Each
 * method follows the same path. It reads a fixed set of dimensions from openObj1 by keyword and
 * passes each one through IdeaUnitConvertor.Convert. It then resolves a second material from the
 * reference element stored under the getConnetingReinference key, using GetOrCreateObject. That
 * material and the caller's material go, with the dimensions, to a matching CssFactory method,
 * together with the constants 1 and 2 and openObj1.Id. The methods keep no state of their own:
 * creator, openModel, refMap and messages are only forwarded to GetOrCreateObject. The variants
 * differ only in which keys they read and in the argument order of the factory call.
 */
using SyneLin.MprlService;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;
using System;
using PrideZa.Plugin;

namespace StructuralModelTools.Creator
{
    public partial class ObjectsFactory
    {
        /// <summary>
        /// Reads fifteen dimensions and creates the section with CreateCompositeBeamSectionITAssym.
        /// In place of the bottom flange thickness that ConvertCompositeBeamShapeIT reads, it reads
        /// left and right flange-above values. No checks run on the values here, so a zero or
        /// negative dimension reaches the factory exactly as converted.
        /// </summary>
        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertCompositeBeamShapeITAssym(StructuralModelCreator creator, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages, GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
        {
            // Each dimension is converted as soon as it is read. Only the position of each local
            // in the factory call below decides which parameter of the section it fills.
            double flangeWidth = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getFlangeWidth()]);
            double flangeWidth2 = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getFlangeWidth2()]);
            double webWidth = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getWebWidth()]);
            double depthBelowFlange = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getDepthBelowFlange()]);
            double depthBelowFlange2 = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getDepthBelowFlange2()]);
            double topFlangeThickness = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getTopFlangeThickness()]);
            double topFlangeFilletRadius = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getTopFlangeFilletRadius()]);
            double leftFlangeAbove = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getLeftFlangeAbove()]);
            double rightFlangeAbove = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getRightFlangeAbove()]);
            double topFlangeChamf = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getTopFlangeChamf()]);
            double leftFilletRadius = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getLeftFilletRadius()]);
            double rightFilletRadius = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getRightFilletRadius()]);
            double totalHeight = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getTotalHeight()]);
            double bottomFlangeFilletRadius = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getBottomFlangeFilletRadius()]);
            double bottomFlangeChamf = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getBottomFlangeChamf()]);
            // The same indexer that yields dimension values also yields this reference element. It
            // is fetched under the same key that is passed to GetOrCreateObject on the next line.
            ReferenceElement concreteRef = openObj1[ParameterKeyWord.getConnetingReinference()];
            // The as cast leaves materialOfSection null when GetOrCreateObject returns something
            // that is not an IMaterial. Nothing checks for that here, so the factory then receives
            // null as the second material.
            GALVENO.StructModel.Libraries.Material.IMaterial materialOfSection = GetOrCreateObject(creator, openObj1, ParameterKeyWord.getConnetingReinference(), concreteRef, openModel, refMap, messages) as GALVENO.StructModel.Libraries.Material.IMaterial;
            // The positional order differs from the read order above: topFlangeChamf goes right
            // after depthBelowFlange, ahead of depthBelowFlange2. Every dimension is a double, so
            // a swapped argument still compiles. Keep this order when editing.
            return myCssFactory.CreateCompositeBeamSectionITAssym(flangeWidth, flangeWidth2, webWidth, depthBelowFlange, topFlangeChamf, depthBelowFlange2, topFlangeThickness, topFlangeFilletRadius, leftFlangeAbove, rightFlangeAbove, leftFilletRadius, rightFilletRadius, totalHeight, bottomFlangeFilletRadius, bottomFlangeChamf, material, materialOfSection, 1, 2, openObj1.Id);
        }
        /// <summary>
        /// Same flow as the asymmetric variant, but it reads fourteen dimensions and calls
        /// CreateCompositeBeamSectionIT. It reads a single bottom flange thickness instead of the
        /// left and right flange-above values.
        /// </summary>
        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertCompositeBeamShapeIT(StructuralModelCreator creator, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages, GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
        {
            double flangeWidth = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getFlangeWidth()]);
            double flangeWidth2 = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getFlangeWidth2()]);
            double webWidth = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getWebWidth()]);
            double depthBelowFlange = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getDepthBelowFlange()]);
            double depthBelowFlange2 = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getDepthBelowFlange2()]);
            double topFlangeThickness = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getTopFlangeThickness()]);
            double topFlangeFilletRadius = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getTopFlangeFilletRadius()]);
            // Of the six methods, only this one, the Igen variant and the Chamf variant read the
            // bottom flange thickness. The two Assym variants read flange-above values in its
            // place.
            double bottomFlangeThickness = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getBottomFlangeThickness()]);
            double topFlangeChamf = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getTopFlangeChamf()]);
            double leftFilletRadius = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getLeftFilletRadius()]);
            double rightFilletRadius = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getRightFilletRadius()]);
            double totalHeight = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getTotalHeight()]);
            double bottomFlangeFilletRadius = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getBottomFlangeFilletRadius()]);
            double bottomFlangeChamf = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getBottomFlangeChamf()]);
            ReferenceElement concreteRef = openObj1[ParameterKeyWord.getConnetingReinference()];
            GALVENO.StructModel.Libraries.Material.IMaterial materialOfSection = GetOrCreateObject(creator, openObj1, ParameterKeyWord.getConnetingReinference(), concreteRef, openModel, refMap, messages) as GALVENO.StructModel.Libraries.Material.IMaterial;
            // Here topFlangeChamf is passed after bottomFlangeThickness, not where the ITAssym
            // call places it. One call cannot be edited by copying the other's argument list.
            return myCssFactory.CreateCompositeBeamSectionIT(flangeWidth, flangeWidth2, webWidth, depthBelowFlange, depthBelowFlange2, topFlangeThickness, topFlangeFilletRadius, bottomFlangeThickness, topFlangeChamf, leftFilletRadius, rightFilletRadius, totalHeight, bottomFlangeFilletRadius, bottomFlangeChamf, material, materialOfSection, 1, 2, openObj1.Id);
        }

        /// <summary>
        /// Reads eleven dimensions and creates the section through CreateCompositeBeamSectionIgen.
        /// None of them are chamfers and there is no bottom flange fillet radius.
        /// </summary>
        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertCompositeBeamShapeIgen(StructuralModelCreator creator, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages, GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
        {
            // The width, depth and top flange reads match those of the IT variant. Only the
            // chamfer and bottom fillet reads are absent.
            double flangeWidth = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getFlangeWidth()]);
            double flangeWidth2 = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getFlangeWidth2()]);
            double webWidth = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getWebWidth()]);
            double depthBelowFlange = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getDepthBelowFlange()]);
            double depthBelowFlange2 = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getDepthBelowFlange2()]);
            double topFlangeThickness = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getTopFlangeThickness()]);
            double topFlangeFilletRadius = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getTopFlangeFilletRadius()]);
            double bottomFlangeThickness = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getBottomFlangeThickness()]);
            double leftFilletRadius = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getLeftFilletRadius()]);
            double rightFilletRadius = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getRightFilletRadius()]);
            double totalHeight = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getTotalHeight()]);
            ReferenceElement concreteRef = openObj1[ParameterKeyWord.getConnetingReinference()];
            GALVENO.StructModel.Libraries.Material.IMaterial materialOfSection = GetOrCreateObject(creator, openObj1, ParameterKeyWord.getConnetingReinference(), concreteRef, openModel, refMap, messages) as GALVENO.StructModel.Libraries.Material.IMaterial;
            // rightFilletRadius is passed before totalHeight and leftFilletRadius after it, unlike
            // the read order. For example, with a left radius of 10 and a right radius of 12, the
            // factory receives 12 in the ninth position and 10 in the eleventh.
            return myCssFactory.CreateCompositeBeamSectionIgen(flangeWidth, flangeWidth2, webWidth, depthBelowFlange, depthBelowFlange2, topFlangeThickness, topFlangeFilletRadius, bottomFlangeThickness, rightFilletRadius, totalHeight, leftFilletRadius, material, materialOfSection, 1, 2, openObj1.Id);
        }
        /// <summary>
        /// Reads thirteen dimensions and creates the section with
        /// CreateCompositeBeamSectionChamfAssym. They include the top chamfer and the left and
        /// right flange-above values, but no bottom flange thickness, bottom chamfer or bottom
        /// fillet radius.
        /// </summary>
        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertCompositeBeamShapeChamfAssym(StructuralModelCreator creator, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages, GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
        {
            double flangeWidth = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getFlangeWidth()]);
            double flangeWidth2 = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getFlangeWidth2()]);
            double webWidth = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getWebWidth()]);
            double depthBelowFlange = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getDepthBelowFlange()]);
            // The top chamfer is read fifth here, matching its fifth position in the factory call
            // below.
            double topFlangeChamf = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getTopFlangeChamf()]);
            double depthBelowFlange2 = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getDepthBelowFlange2()]);
            double topFlangeThickness = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getTopFlangeThickness()]);
            double topFlangeFilletRadius = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getTopFlangeFilletRadius()]);
            double leftFlangeAbove = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getLeftFlangeAbove()]);
            double rightFlangeAbove = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getRightFlangeAbove()]);
            double leftFilletRadius = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getLeftFilletRadius()]);
            double rightFilletRadius = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getRightFilletRadius()]);
            double totalHeight = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getTotalHeight()]);
            ReferenceElement concreteRef = openObj1[ParameterKeyWord.getConnetingReinference()];
            GALVENO.StructModel.Libraries.Material.IMaterial materialOfSection = GetOrCreateObject(creator, openObj1, ParameterKeyWord.getConnetingReinference(), concreteRef, openModel, refMap, messages) as GALVENO.StructModel.Libraries.Material.IMaterial;
            // As in the Igen call, rightFilletRadius comes before totalHeight and leftFilletRadius
            // comes last among the dimensions, at positions eleven and thirteen. The flange-above
            // values sit at nine and ten.
            return myCssFactory.CreateCompositeBeamSectionChamfAssym(flangeWidth, flangeWidth2, webWidth, depthBelowFlange, topFlangeChamf, depthBelowFlange2, topFlangeThickness, topFlangeFilletRadius, leftFlangeAbove, rightFlangeAbove, rightFilletRadius, totalHeight, leftFilletRadius, material, materialOfSection, 1, 2, openObj1.Id);
        }
        /// <summary>
        /// Reads twelve dimensions and calls CreateCompositeBeamSectionChamf. They include the top
        /// chamfer and a bottom flange thickness, but no bottom chamfer or bottom fillet radius.
        /// </summary>
        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertCompositeBeamShapeChamf(StructuralModelCreator creator, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages, GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
        {
            double flangeWidth = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getFlangeWidth()]);
            double flangeWidth2 = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getFlangeWidth2()]);
            double webWidth = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getWebWidth()]);
            double depthBelowFlange = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getDepthBelowFlange()]);
            double topFlangeChamf = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getTopFlangeChamf()]);
            double depthBelowFlange2 = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getDepthBelowFlange2()]);
            double topFlangeThickness = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getTopFlangeThickness()]);
            double topFlangeFilletRadius = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getTopFlangeFilletRadius()]);
            double bottomFlangeThickness = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getBottomFlangeThickness()]);
            double leftFilletRadius = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getLeftFilletRadius()]);
            double rightFilletRadius = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getRightFilletRadius()]);
            double totalHeight = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getTotalHeight()]);
            ReferenceElement concreteRef = openObj1[ParameterKeyWord.getConnetingReinference()];
            GALVENO.StructModel.Libraries.Material.IMaterial materialOfSection = GetOrCreateObject(creator, openObj1, ParameterKeyWord.getConnetingReinference(), concreteRef, openModel, refMap, messages) as GALVENO.StructModel.Libraries.Material.IMaterial;
            // Here the fillet radii keep left-then-right order just before totalHeight, unlike the
            // ChamfAssym call. The top chamfer again sits in the fifth position.
            return myCssFactory.CreateCompositeBeamSectionChamf(flangeWidth, flangeWidth2, webWidth, depthBelowFlange, topFlangeChamf, depthBelowFlange2, topFlangeThickness, topFlangeFilletRadius, bottomFlangeThickness, leftFilletRadius, rightFilletRadius, totalHeight, material, materialOfSection, 1, 2, openObj1.Id);
        }
        /// <summary>
        /// Reads seven values and creates the section with CreateCompositeBeamSectionRT. None of
        /// them are flange widths, web width or flange thicknesses: only the two depths, the two
        /// fillet radii, the height and the bottom chamfer and fillet values.
        /// </summary>
        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertCompositeBeamRT(StructuralModelCreator creator, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages, GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
        {
            double depthBelowFlange = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getDepthBelowFlange()]);
            double depthBelowFlange2 = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getDepthBelowFlange2()]);
            double leftFilletRadius = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getLeftFilletRadius()]);
            double rightFilletRadius = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getRightFilletRadius()]);
            // The value read under the total height key is held as height. It reaches the factory
            // in the fifth position, after the two fillet radii.
            double height = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getTotalHeight()]);
            double bottomFlangeChamf = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getBottomFlangeChamf()]);
            double bottomFlangeFilletRadius = IdeaUnitConvertor.Convert(openObj1[ParameterKeyWord.getBottomFlangeFilletRadius()]);
            ReferenceElement concreteRef = openObj1[ParameterKeyWord.getConnetingReinference()];
            // The second material is resolved exactly as in the other five methods, so the factory
            // call needs it ready before it runs.
            GALVENO.StructModel.Libraries.Material.IMaterial materialOfSection = GetOrCreateObject(creator, openObj1, ParameterKeyWord.getConnetingReinference(), concreteRef, openModel, refMap, messages) as GALVENO.StructModel.Libraries.Material.IMaterial;
            // bottomFlangeChamf is passed before bottomFlangeFilletRadius, the reverse of the
            // order used in the IT and ITAssym calls. The constants 1 and 2 and openObj1.Id close
            // the argument list as in every other variant.
            return myCssFactory.CreateCompositeBeamSectionRT(depthBelowFlange, depthBelowFlange2, leftFilletRadius, rightFilletRadius, height, bottomFlangeChamf, bottomFlangeFilletRadius, material, materialOfSection, 1, 2, openObj1.Id);
        }
    }
}
