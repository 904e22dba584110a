using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Parameters
{
    public enum AnchorType
    {
        Plain,
        WasherPlateRectangular,
        WasherPlateCircular,
        Cut_ends__capped,
    }
}
