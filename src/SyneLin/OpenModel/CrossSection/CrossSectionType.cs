using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.CrossSection
{
    public enum CrossSectionType
    {
        UniqueName,
        RolledAngle,
        RolledT,
        RolledDoubleUo,
        LDegen,
        IZParDegen,
        Iw,
        Iwn,
        Tw,
        BeamShapeIrevDegen,
        BeamShapeIrevDegenAdd,
        LeftHandSCfThreeEdgedLips,
        BeamShapeIHaunchChamferAsym,
        BeamShapeRevU,
        CompositeBeamTrapezoid,
        CompositeBeamTresT,
        RolledCHS,
        Trapezoid,
        BeamShapeTrevChamferHaunchD,
        BeamShapeTrevChamferHaunchS,
        BeamShapeTrevDegen,
        BeamShapeTrevDegenAdd,
        BeamShapeZDegen,
        Beam_Shape_I,
        BoxFl,
        BoxWelded,
        BoxWelded1,
        CSTYPE_TUBE,
        CSTYPE_i_SKEW,
        CSTYPE_rectangle,
        CompositeBeam,
        CompositeBeamBox,
        CompositeBeamBox1,
        CompositeBeamIgenT,
        CompositeBeamPlate,
        CompositeBeamRT,
        CompositeBeamShapeChamf,
        CompositeBeamShapeChamfAsym,
        CompositeBeamShapeIGen,
        RolledDoubleLt,
        RolledDoubleLu,
        RolledDoubleUc,
        RolledI,
        RolledRHS,
        RolledU,
        ShapeL,
        ShapeO,
        ShapeU,
    }
}
