using System;
using System.Collections.Generic;

namespace SyneLin.Common
{
    /// <summary>Changes of a controller's data: a record for each changed data key.</summary>
    public class DataChangedEventArg : EventArgs
    {
        /// <summary>Change records by the key of the changed data.</summary>
        public Dictionary<string, Rec> Changes { get; } = new Dictionary<string, Rec>();

        /// <summary>The change of one data key or data list.</summary>
        public class Rec
        {
        }
    }
}
