/*
 * Registers the conversion routines for cross-sections in three static lookup tables that are
 * built once, when the class is first used. Two tables are keyed by the runtime type of a shape or
 * cross-section object. The third is keyed by a text key built from an ordered pair of type names.
 * Each entry is added by a collection initializer, so a repeated key throws during static
 * initialization and the class then fails with a TypeInitializationException on first use.
 */
using CI.Geometry2D;
using CI.Geometry2D.Shapes.Steel;
using System;
using System.Collections.Generic;
using GALVENO.StructModel.Libraries.CrossSection;

namespace StructuralModelTools.Creator
{
  internal static partial class OpenModelCssConvert
  {
    /// <summary>
    /// Maps single shape types, both steel profiles and general 2D or beam shapes, to their base
    /// conversion delegate. A Type key matches only that exact type, so an entry for BeamShapeRevU
    /// is not found when the lookup uses the Type of BeamShapeBox. This is why each derived beam
    /// shape needs its own line. Each method group must match the UserConversionCssBaseFunc
    /// signature.
    /// </summary>
    static readonly IDictionary<Type, UserConversionCssBaseFunc> userConversionsBaseCss = new Dictionary<Type, UserConversionCssBaseFunc> {
            {typeof(CssSteelAngle), ConvertCssSteelAngle },
            {typeof(CssSteelChannel), ConvertCssSteelChannel },
            {typeof(CssSteelCircularHollow), ConvertCssSteelCircularHollow },
            {typeof(CssSteelRectangularHollow), ConvertCssSteelRectangularHollow },
            {typeof(CssSteelShapeIrec), ConvertCssSteelShapeIrec },

            {typeof(ShapeO), ConvertShapeO },
            {typeof(Rectangle2D), ConvertRectangle2D },
            {typeof(ShapeI), ConvertShapeI },
            {typeof(ShapeT), ConvertShapeT },

            {typeof(ShapeTrev), ConvertShapeTrev },
            {typeof(ShapeL), ConvertShapeL },
            {typeof(ShapeU), ConvertShapeU },
            {typeof(ShapeOHollow), ConvertShapeOHollow },
            {typeof(ShapeS), ConvertShapeS },

            {typeof(Rectangle2DHollow), ConvertRectangle2DHollow },
            /*
             * BeamShapeI base types
             */
            {typeof(BeamShapeIHaunchChamfer), ConvertBeamShapeIHaunchChamfer },
            {typeof(BeamShapeIHaunchChamferAssym), ConvertBeamShapeIHaunchChamferAssym },
            /*
             * BeamShapeRevU base types
             */
            {typeof(BeamShapeRevU), ConvertBeamShapeRevU },
            {typeof(BeamShapeBox), ConvertBeamShapeBox },
            {typeof(BeamShapeBox1), ConvertBeamShapeBox1 },

            {typeof(BeamShapeTrevChamferHaunchS), ConvertBeamShapeTrevChamferHaunchS},
            {typeof(BeamShapeTrevChamferHaunchD), ConvertBeamShapeTrevChamferHaunchD},
            {typeof(BeamShapeIrevDegen), ConvertBeamShapeIrevDegen},
            {typeof(BeamShapeIrevDegenAdd), ConvertBeamShapeIrevDegenAdd},
            {typeof(BeamShapeTrevDegen), ConvertBeamShapeTrevDegen},
            {typeof(BeamShapeTrevDegenAdd), ConvertBeamShapeTrevDegenAdd},

            {typeof(BeamShapeZDegen), ConvertBeamShapeZDegen},
            {typeof(BeamShapeIZDegen), ConvertBeamShapeIZDegen},
            {typeof(BeamShapeLDegen), ConvertBeamShapeLDegen},
            }; 

    /// <summary>
    /// Holds a separate table for composite cross-section types, such as doubled or welded
    /// profiles, using the UserConversionCssFunc delegate type. Its keys are exact types, just as
    /// in the base table.
    /// </summary>
    static readonly IDictionary<Type, UserConversionCssFunc> userConversionsCss = new Dictionary<Type, UserConversionCssFunc> {
            { typeof(CrossSection2Lt), ConvertCrossSection2Lt},
            { typeof(CrossSection2Lu), ConvertCrossSection2Lu},
            { typeof(CrossSection2Uc), ConvertCrossSection2Uc},
            { typeof(CrossSection2Uo), ConvertCrossSection2Uo},
            { typeof(CrossSectionBoxFl), ConvertCrossSectionBoxFl},
            { typeof(CrossSectionWeldedI), ConvertCrossSectionWeldedI},
            { typeof(CrossSectionWeldedIAsym), ConvertCrossSectionWeldedIAsym},
            { typeof(CrossSectionWeldedT), ConvertCrossSectionWeldedT},
    };

    /// <summary>
    /// Keys are strings rather than types so that a pair of types can form one key. Tuple.ToString
    /// renders the pair as "(first, second)", and each part is the full type name from
    /// Type.ToString. For Rectangle2D with Rectangle2D the key is "(N, N)", where N is that full
    /// name. Order matters, so (Trapezoid1, Rectangle2D) and (Rectangle2D, Trapezoid1) are
    /// different keys. A lookup finds an entry only if it builds its key the same way, with the
    /// pair in the same order.
    /// </summary>
    static readonly IDictionary<string, UserConversionCssCompositeFunc> userConversionsCompositeCss = new Dictionary<string, UserConversionCssCompositeFunc> {
      { Tuple.Create(typeof(BeamShapeBox).ToString(), typeof(BeamShapeRevU).ToString()).ToString(), ConvertCompositeBeamBox  },
      { Tuple.Create(typeof(BeamShapeBox1).ToString(), typeof(BeamShapeRevU).ToString()).ToString(), ConvertCompositeBeamBox1  },
      { Tuple.Create(typeof(ShapeIBase).ToString(), typeof(ShapeTAssym).ToString()).ToString(), ConvertCompositeBeamIgenT  },

      { Tuple.Create(typeof(Rectangle2D).ToString(), typeof(Rectangle2D).ToString()).ToString(), ConvertCompositeBeamPlate },

      { Tuple.Create(typeof(Rectangle2D).ToString(), typeof(ShapeTAssym).ToString()).ToString(), ConvertCompositeBeamRT },

      { Tuple.Create(typeof(BeamShapeIHaunchChamfer).ToString(), typeof(Rectangle2D).ToString()).ToString(), ConvertCompositeBeamShapeChamf  },
      { Tuple.Create(typeof(BeamShapeIHaunchChamferAssym).ToString(), typeof(Rectangle2D).ToString()).ToString(), ConvertCompositeBeamShapeChamfAssym  },
      { Tuple.Create(typeof(ShapeIBase).ToString(), typeof(Rectangle2D).ToString()).ToString(), ConvertCompositeBeamShapeIgen  },

      { Tuple.Create(typeof(BeamShapeIHaunchChamfer).ToString(), typeof(ShapeTAssym).ToString()).ToString(), ConvertCompositeBeamShapeIT  },
      { Tuple.Create(typeof(BeamShapeIHaunchChamferAssym).ToString(), typeof(ShapeTAssym).ToString()).ToString(), ConvertCompositeBeamShapeITAssym  },


      { Tuple.Create(typeof(Trapezoid1).ToString(), typeof(Rectangle2D).ToString()).ToString(), ConvertCompositeBeamTrapezoid  },
      { Tuple.Create(typeof(ShapeTBase).ToString(), typeof(Rectangle2D).ToString()).ToString(), ConvertCompositeBeamTresT },

    };
  }
}
