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
    }
}
