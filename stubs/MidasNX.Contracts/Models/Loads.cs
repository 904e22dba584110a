// Stands in for the MIDAS NX API's load case and combination records (host program's API, not rebuilt).
using System.Collections.Generic;

namespace MidasNX.Contracts.Models
{
    public class StaticLoadCase
    {
        public string NAME { get; set; }

        /// <summary>Load type code, e.g. "D" for dead load.</summary>
        public string TYPE { get; set; }
    }

    public class CombinationDetail
    {
        public string NAME { get; set; }

        /// <summary>0 for a linear combination, 1 for an envelope.</summary>
        public int iTYPE { get; set; }

        public List<Combination> vCOMB { get; set; } = new List<Combination>();
    }

    /// <summary>One item of a combination.</summary>
    public class Combination
    {
        /// <summary>"ST" for a static load case, "CB" for another combination.</summary>
        public string ANAL { get; set; }

        public string LCNAME { get; set; }

        public double FACTOR { get; set; }
    }
}
