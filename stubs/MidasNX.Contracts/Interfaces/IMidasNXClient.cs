// Stands in for the MIDAS NX API client contract (host program's API, not rebuilt): what the
// plugin asks the running MIDAS CIVIL/Gen NX for. MidasNXModelClient in Models is a plain
// in-memory model a test fills and that answers these calls.
using System.Collections.Generic;
using MidasNX.Contracts.Models;

namespace MidasNX.Contracts.Interfaces
{
    public interface IMidasNXClient
    {
        Section GetSection(string id);

        Material GetMaterial(string id);

        StaticLoadCase GetStaticLoadCase(string id);

        /// <summary>Static load cases by id.</summary>
        Dictionary<string, StaticLoadCase> GetStaticLoadCases();

        /// <summary>Static load case ids by load case name.</summary>
        Dictionary<string, string> GetStaticLoadCasesByName();

        CombinationDetail GetGeneralCombination(string id);

        /// <summary>General combinations by id.</summary>
        Dictionary<string, CombinationDetail> GetGeneralCombinations();

        /// <summary>General combination ids by combination name.</summary>
        Dictionary<string, string> GetGeneralCombinationsByName();

        /// <summary>The member force table the request asks for.</summary>
        ForceTable GetBeamForce(ForceRequest request);
    }
}
