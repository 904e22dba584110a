using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Message
{
    public enum NonConformitySeverity
    {
        Success,
        Information,
        Warning,
        Error,
        POSSIBLE_TO_CONTINUE,
        DIMENSIONING_NEEDED,
        SKIPPED_CALCULATION,
        IMPOSSIBLE_TO_CONTINUE,
    }
}
