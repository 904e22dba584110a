/*
 * Reads named numeric dimensions from a cross-section parameter object and passes them, in a fixed
 * positional order, to shape-specific section factories that build the cross-section from the
 * given material and the parameter object's name. Each Convert method handles one beam shape: it
 * reads values by ParameterName key, makes one factory call and returns that result unchanged. The
 * methods share no state; the seven static ones use only their arguments. The two composite ones
 * are instance methods that also resolve a second material from a reference parameter through
 * ConvertReferenceElement before calling their factory. Because every dimension is a double,
 * argument position is the only thing that ties a read value to its meaning in the factory.
 */
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.OpenModel.CrossSection;
using StructuralModelTools.Creator.CrossSectionFactories;

namespace StructuralModelTools.Creator
{
    public partial class ObjectsFactory
    {
        /// <summary>
        /// Builds the Irev shape: seven dimensions are read and passed straight through to
        /// IrevSectionFactory.CreateIrev, together with the material and openObj1.Name.
        /// </summary>
        static ICrossSection ConvertBeamShapeIrevDegen(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
        {
            double parHeightUpper = openObj1.GetDoubleValueParameter(ParameterName.PARAM_TOP_FLANGE_HEIGHT);
            double parHeightCssLower = openObj1.GetDoubleValueParameter(ParameterName.PARAM_BOTTOM_FLANGE_HEIGHT);
            double parWidthLower = openObj1.GetDoubleValueParameter(ParameterName.PARAM_BOTTOM_FLANGE_WIDTH);
            double parWidthUpper = openObj1.GetDoubleValueParameter(ParameterName.PARAM_TOP_FLANGE_WIDTH);
            // parWidthlower (lowercase l) holds PARAM_WIDTH and is a separate variable from
            // parWidthLower, which holds the bottom flange width; both are passed to the factory.
            double parWidthlower = openObj1.GetDoubleValueParameter(ParameterName.PARAM_WIDTH);
            double parHeightCssUpper = openObj1.GetDoubleValueParameter(ParameterName.PARAM_TOP_FLANGE_ANGLE);
            double parParam1 = openObj1.GetDoubleValueParameter(ParameterName.PARAM_DEGENE_WIDTH);

            // The factory gives each value its meaning by its position in this call, not by its
            // parameter key or variable name; since all are doubles, swapping two of them still
            // compiles.
            var tmp1 = StructuralModelTools.Creator.CrossSectionFactories.IrevSectionFactory.CreateIrev(myCssFactory, parHeightUpper, parHeightCssLower, parWidthLower, parWidthUpper, parWidthlower, parHeightCssUpper, parParam1, material, openObj1.Name);
            return tmp1;
        }

        /// <summary>
        /// Builds the D chamfer-haunch Trev shape from eight dimensions read from openObj1.
        /// </summary>
        static ICrossSection ConvertBeamShapeTrevChamferHaunchD(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
        {
            /*fixed dim*/
            double parWidthUpper = openObj1.GetDoubleValueParameter(ParameterName.PARAM_TOP_FLANGE_WIDTH);
            double parWidthlower = openObj1.GetDoubleValueParameter(ParameterName.PARAM_WIDTH);
            double parHeightCss1Upper = openObj1.GetDoubleValueParameter(ParameterName.PARAM_TOP_FLANGE_HEIGHT);
            double parHeightCssLower = openObj1.GetDoubleValueParameter(ParameterName.PARAM_BOTTOM_FLANGE_HEIGHT);
            double parHeightCssUpper = openObj1.GetDoubleValueParameter(ParameterName.PARAM_BOTTOM_FLANGE_HEIGHT);
            double parWidthLower = openObj1.GetDoubleValueParameter(ParameterName.PARAM_BOTTOM_FLANGE_WIDTH);
            double parHeightCss2Upper = openObj1.GetDoubleValueParameter(ParameterName.PARAM_TOP_FLANGE_HAUNCHED_HEIGHT);
            double parHeightCssDegene = openObj1.GetDoubleValueParameter(ParameterName.PARAM_DEGENE_HEIGHT);
            // The arguments follow a different order from the reads: parHeightCss2Upper, the
            // haunched top flange height, goes third, before parHeightCss1Upper, and
            // parHeightCssDegene comes last, just before the material.
            return ChamferHaunchTrevSectionFactory.CreateChamferHaunchTrev(myCssFactory, parWidthUpper, parWidthlower, parHeightCss2Upper, parHeightCss1Upper, parHeightCssLower, parHeightCssUpper, parWidthLower, parHeightCssDegene, material, openObj1.Name);
        }

        /// <summary>
        /// The S variant reads seven dimensions, with no degene height, and calls a different
        /// factory from the D variant.
        /// </summary>
        static ICrossSection ConvertBeamShapeTrevChamferHaunchS(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
        {
            /*fixed dim*/
            double parWidthUpper = openObj1.GetDoubleValueParameter(ParameterName.PARAM_TOP_FLANGE_WIDTH);
            double parWidthlower = openObj1.GetDoubleValueParameter(ParameterName.PARAM_WIDTH);
            double parHeightCss1Upper = openObj1.GetDoubleValueParameter(ParameterName.PARAM_TOP_FLANGE_HEIGHT);
            double parHeightCssLower = openObj1.GetDoubleValueParameter(ParameterName.PARAM_TOP_FLANGE_HEIGHT);
            double parHeightCssUpper = openObj1.GetDoubleValueParameter(ParameterName.PARAM_TOP_FLANGE_ANGLE);
            double parWidthLower = openObj1.GetDoubleValueParameter(ParameterName.PARAM_BOTTOM_FLANGE_WIDTH);
            double parHeightCss2Upper = openObj1.GetDoubleValueParameter(ParameterName.PARAM_TOP_FLANGE_HAUNCHED_HEIGHT);
            // Here parHeightCss1Upper stays third and parHeightCss2Upper is the last dimension,
            // the reverse of where the D variant places them, so copying argument lists between
            // the two variants changes the result.
            return ChamferHaunchTrevSSectionFactory.CreateChamferHaunchTrevS(myCssFactory, parWidthUpper, parWidthlower, parHeightCss1Upper, parHeightCssLower, parHeightCssUpper, parWidthLower, parHeightCss2Upper, material, openObj1.Name);
        }

        /// <summary>
        /// Box1 reads ten dimensions; beside those of ConvertBeamShapeBox it reads the bottom web
        /// thickness.
        /// </summary>
        static ICrossSection ConvertBeamShapeBox1(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
        {
            double parWidthUpper = openObj1.GetDoubleValueParameter(ParameterName.PARAM_TOP_FLANGE_WIDTH);
            double parWidthLower = openObj1.GetDoubleValueParameter(ParameterName.PARAM_BOTTOM_FLANGE_WIDTH);
            double parWidth = openObj1.GetDoubleValueParameter(ParameterName.PARAM_WIDTH);
            double parHeightCssUpper = openObj1.GetDoubleValueParameter(ParameterName.PARAM_TOP_FLANGE_HEIGHT);
            double parHeightCssLower = openObj1.GetDoubleValueParameter(ParameterName.PARAM_BOTTOM_FLANGE_HEIGHT);
            double parWebHeightL = openObj1.GetDoubleValueParameter(ParameterName.PARAM_WEB_HEIGHT_LEFT);
            double parWebHeightR = openObj1.GetDoubleValueParameter(ParameterName.PARAM_WEB_HEIGHT_RIGHT);
            double parWebThicknessR = openObj1.GetDoubleValueParameter(ParameterName.PARAM_WEB_THICKNESS_RIGHT);
            double parWebThicknessB = openObj1.GetDoubleValueParameter(ParameterName.PARAM_WEB_THICKNESS_BOTTOM);
            double parCssOffsetUpper = openObj1.GetDoubleValueParameter(ParameterName.PARAM_TOP_FLANGE_RIGHT_OFFSET);

            // The bottom flange thickness is the last dimension passed in both box variants.
            double parCssThicknessB = openObj1.GetDoubleValueParameter(ParameterName.PARAM_BOTTOM_FLANGE_THICKNESS);

            // parWebThicknessB is passed before parWebThicknessR although it is read after it, so
            // the factory's positional order, not the order of the reads, decides what each value
            // means.
            return Box1SectionFactory.CreateBox1(myCssFactory, parWidthUpper, parWidthLower, parWidth, parHeightCssUpper, parHeightCssLower,
                                              parWebHeightL, parWebHeightR, parWebThicknessB, parWebThicknessR, parCssOffsetUpper, parCssThicknessB,
                                              material, openObj1.Name);
        }

        /// <summary>
        /// Reads the same values as Box1 except the bottom web thickness, and passes the rest to
        /// BoxSectionFactory.CreateBox in the same relative order that Box1 uses.
        /// </summary>
        static ICrossSection ConvertBeamShapeBox(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
        {
            double parWidthUpper = openObj1.GetDoubleValueParameter(ParameterName.PARAM_TOP_FLANGE_WIDTH);
            double parWidthLower = openObj1.GetDoubleValueParameter(ParameterName.PARAM_BOTTOM_FLANGE_WIDTH);
            double parWidth = openObj1.GetDoubleValueParameter(ParameterName.PARAM_WIDTH);
            double parHeightCssUpper = openObj1.GetDoubleValueParameter(ParameterName.PARAM_TOP_FLANGE_HEIGHT);
            double parHeightCssLower = openObj1.GetDoubleValueParameter(ParameterName.PARAM_BOTTOM_FLANGE_HEIGHT);
            double parWebHeightL = openObj1.GetDoubleValueParameter(ParameterName.PARAM_WEB_HEIGHT_LEFT);
            double parWebHeightR = openObj1.GetDoubleValueParameter(ParameterName.PARAM_WEB_HEIGHT_RIGHT);
            double parWebThicknessR = openObj1.GetDoubleValueParameter(ParameterName.PARAM_WEB_THICKNESS_RIGHT);
            double parCssOffsetUpper = openObj1.GetDoubleValueParameter(ParameterName.PARAM_TOP_FLANGE_RIGHT_OFFSET);

            double parCssThicknessB = openObj1.GetDoubleValueParameter(ParameterName.PARAM_BOTTOM_FLANGE_THICKNESS);

            return BoxSectionFactory.CreateBox(myCssFactory, parWidthUpper, parWidthLower, parWidth, parHeightCssUpper, parHeightCssLower,
                                              parWebHeightL, parWebHeightR, parWebThicknessR, parCssOffsetUpper, parCssThicknessB,
                                              material, openObj1.Name);
        }

        /// <summary>
        /// Reverse U shape: height, width, web thickness, and bottom and left flange thicknesses go
        /// to UbeamSectionFactory.CreateU in the order they are read.
        /// </summary>
        static ICrossSection ConvertBeamShapeRevU(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
        {
            double parUheight = openObj1.GetDoubleValueParameter(ParameterName.PARAM_HEIGHT);
            double parUwidth = openObj1.GetDoubleValueParameter(ParameterName.PARAM_WIDTH);
            double parUThickness = openObj1.GetDoubleValueParameter(ParameterName.PARAM_WEB_THICKNESS);
            double parCssThicknessB = openObj1.GetDoubleValueParameter(ParameterName.PARAM_BOTTOM_FLANGE_THICKNESS);
            double parCssThicknessL = openObj1.GetDoubleValueParameter(ParameterName.PARAM_LEFT_FLANGE_THICKNESS);
            return UbeamSectionFactory.CreateU(myCssFactory, parUheight, parUwidth, parUThickness, parCssThicknessB, parCssThicknessL, material, openObj1.Name);
        }

        static ICrossSection ConvertBeamShapeIHaunchChamferAssym(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
        {
            double parWidthUpper = openObj1.GetDoubleValueParameter(ParameterName.PARAM_TOP_FLANGE_WIDTH);
            double parWidthLower = openObj1.GetDoubleValueParameter(ParameterName.PARAM_BOTTOM_FLANGE_WIDTH);
            double parHeight = openObj1.GetDoubleValueParameter(ParameterName.PARAM_WIDTH);
            double parHeightCssUpper = openObj1.GetDoubleValueParameter(ParameterName.PARAM_TOP_FLANGE_HEIGHT);
            double parHeightCssLower = openObj1.GetDoubleValueParameter(ParameterName.PARAM_BOTTOM_FLANGE_HEIGHT);
            double parHeightActual = openObj1.GetDoubleValueParameter(ParameterName.PARAM_WEB_HEIGHT_RIGHT);
            double parCssOffsetUpper = openObj1.GetDoubleValueParameter(ParameterName.PARAM_TOP_FLANGE_RIGHT_OFFSET);
            double parWeb2Thickness = openObj1.GetDoubleValueParameter(ParameterName.PARAM_WEB_THICKNESS_RIGHT);
            double parCssThickness2Upper = openObj1.GetDoubleValueParameter(ParameterName.PARAM_TOP_FLANGE_HEIGHT_HAUNCH);
            double parWeb1Thickness = openObj1.GetDoubleValueParameter(ParameterName.PARAM_WEB_THICKNESS_LEFT);

            return IHaunchChamferAsymSectionFactory.CreateI(myCssFactory, parWidthUpper, parWidthLower, parHeight, parHeightCssUpper, parHeightCssLower,
                                                parHeightActual, parCssOffsetUpper, parWeb2Thickness, parCssThickness2Upper, parWeb1Thickness, material, openObj1.Name);
        }

        /// <summary>
        /// Composite T shape. It is an instance method because it calls ConvertReferenceElement;
        /// creator, openModel, refMap and messages are used only to resolve the top flange material
        /// reference.
        /// </summary>
        ICrossSection ConvertCompositeBeamShapeTT(StructuralModelCreator creator, SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages, CssFactory myCssFactory, CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
        {
            double parWidthUpper = openObj1.GetDoubleValueParameter(ParameterName.PARAM_TOP_FLANGE_WIDTH);
            double parWidthLower = openObj1.GetDoubleValueParameter(ParameterName.PARAM_BOTTOM_FLANGE_WIDTH);
            double parWidth = openObj1.GetDoubleValueParameter(ParameterName.PARAM_WIDTH);
            double parCssUpperRight = openObj1.GetDoubleValueParameter(ParameterName.PARAM_TOP_FLANGE_RIGHT_OFFSET);
            double parCssLowerRight = openObj1.GetDoubleValueParameter(ParameterName.PARAM_BOTTOM_FLANGE_RIGHT_OFFSET);
            double parCssLowerLeft = openObj1.GetDoubleValueParameter(ParameterName.PARAM_BOTTOM_FLANGE_LEFT_OFFSET);
            double parWebThickness = openObj1.GetDoubleValueParameter(ParameterName.PARAM_WEB_THICKNESS);
            double parCssThicknessL = openObj1.GetDoubleValueParameter(ParameterName.PARAM_WEB_THICKNESS_LEFT);
            double parTopCssHeight = openObj1.GetDoubleValueParameter(ParameterName.PARAM_TOP_FLANGE_HEIGHT);
            // The top flange material is stored as a reference element rather than a number, so it
            // is read apart from the dimensions and must be resolved before use.
            SyneLin.OpenModel.ReferenceElement refCss = openObj1.GetReferenceElementParameter(ParameterName.PARAM_TOPFLANGE_MATERIAL_REF);
            // The as cast gives null instead of throwing when the resolved object is not an
            // IMaterial, and that null is then passed to the factory as compMaterial.
            var compMaterial = ConvertReferenceElement(creator, openObj1, ParameterName.PARAM_TOPFLANGE_MATERIAL_REF, refCss, openModel, refMap, messages) as GALVENO.StructModel.Libraries.Material.IMaterial;

            // material is the main section material and compMaterial the resolved top flange
            // material; the literals 1 and 2 are passed to the factory unchanged.
            return TSectionFactory.CreateT(myCssFactory, parWidthUpper, parWidthLower, parWidth, parCssUpperRight, parCssLowerRight,
                                              parCssLowerLeft, parWebThickness, parCssThicknessL, parTopCssHeight,
                                              material, compMaterial, 1, 2, openObj1.Name);
        }

        /// <summary>
        /// Composite Trev T shape: reads thirteen dimensions and resolves the top flange material
        /// the same way as ConvertCompositeBeamShapeTT.
        /// </summary>
        ICrossSection ConvertCompositeBeamTrevT(StructuralModelCreator creator, SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages, CssFactory myCssFactory, CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
        {
            double parWidthUpper = openObj1.GetDoubleValueParameter(ParameterName.PARAM_TOP_FLANGE_WIDTH);
            double parWidthLower = openObj1.GetDoubleValueParameter(ParameterName.PARAM_BOTTOM_FLANGE_WIDTH);
            double parWidth = openObj1.GetDoubleValueParameter(ParameterName.PARAM_WIDTH);
            double parWeb2Height = openObj1.GetDoubleValueParameter(ParameterName.PARAM_WEB_HEIGHT_LEFT);
            double parWeb1Height = openObj1.GetDoubleValueParameter(ParameterName.PARAM_WEB_HEIGHT_RIGHT);
            double parTopFlangeHeight = openObj1.GetDoubleValueParameter(ParameterName.PARAM_TOP_FLANGE_HEIGHT);
            double parCssUpperRight = openObj1.GetDoubleValueParameter(ParameterName.PARAM_TOP_FLANGE_RIGHT_OFFSET);
            double parCssLowerRight = openObj1.GetDoubleValueParameter(ParameterName.PARAM_BOTTOM_FLANGE_RIGHT_OFFSET);
            double parCssLowerLeft = openObj1.GetDoubleValueParameter(ParameterName.PARAM_BOTTOM_FLANGE_LEFT_OFFSET);
            double parWeb2Thickness = openObj1.GetDoubleValueParameter(ParameterName.PARAM_WEB_THICKNESS_RIGHT);
            double parWeb1Thickness = openObj1.GetDoubleValueParameter(ParameterName.PARAM_WEB_THICKNESS_LEFT);
            double parCssHeight2 = openObj1.GetDoubleValueParameter(ParameterName.PARAM_TOP_FLANGE_HEIGHT_HAUNCH);
            double parBottomFlangeHeight = openObj1.GetDoubleValueParameter(ParameterName.PARAM_BOTTOM_FLANGE_HEIGHT);

            // As in the composite T method, the material reference is read by key and resolved
            // through ConvertReferenceElement.
            SyneLin.OpenModel.ReferenceElement refCss = openObj1.GetReferenceElementParameter(ParameterName.PARAM_TOPFLANGE_MATERIAL_REF);
            var compMaterial = ConvertReferenceElement(creator, openObj1, ParameterName.PARAM_TOPFLANGE_MATERIAL_REF, refCss, openModel, refMap, messages) as GALVENO.StructModel.Libraries.Material.IMaterial;

            // The thirteen doubles are passed in the order they are read, followed by both
            // materials, the same literals 1 and 2, and openObj1.Name.
            return CompositeTrevSectionFactory.CreateTrevT(myCssFactory, parWidthUpper, parWidthLower, parWidth, parWeb2Height, parWeb1Height, parTopFlangeHeight, parCssUpperRight,
                                                 parCssLowerRight, parCssLowerLeft, parWeb2Thickness, parWeb1Thickness, parCssHeight2, parBottomFlangeHeight, material, compMaterial, 1, 2, openObj1.Name);
        }
    }
}
