/*
 * Turns a MIDAS general combination into an IDEA combination input. GetCombiItems expands each
 * static load case entry into a combi item weighted by its factor. Some combinations contain an
 * envelope, directly or through nested combinations, or an entry that cannot be expanded. For
 * those it requests a load case for the combination id and returns null, so the combination is
 * imported as a load case rather than a combination. Create also returns null when the MIDAS type
 * is neither 0 (linear) nor 1 (nonlinear).
 */
namespace IdeaMidasCivilNXPlugin.Importers;

#nullable enable

using System.Collections.Generic;
using SyneLin.OpenModel.Loading;
using BimApi = PrideZa.BimApi;
using BimApiLink = PrideZa.BimApiLink;
using PrideZa.BimApiLink.BimApi;
using PrideZa.BimApiLink.Importers;
using IdeaMidasCivilNXPlugin.Identifiers;
using PrideZa.Diagnostics;
using MidasNX.Contracts.Interfaces;
using MidasNX.Contracts.Models;

internal class LoadCombinationImporter : StringIdentifierImporter<BimApi.IIdeaCombiInput>
{
    public LoadCombinationImporter(IMidasNXClient client)
    {
        this.client = client;
    }

    private readonly IMidasNXClient client;
    private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("ideamidascivilnxplugin.importers.loadcombiimporter");

    public override BimApi.IIdeaCombiInput? Create(string id)
    {
         ideaLogger.LogDebug($"Creating load combi with id '{id}'");

        CombinationDetail generalCombination = this.client.GetGeneralCombination(id);

        TypeCalculationCombiEC typeOfCombi = GetTypeOfCombi(generalCombination.iTYPE);
        // This runs even when the type is unknown, so the load case request inside GetCombiItems
        // can still happen before Create returns null.
        List<BimApi.IIdeaCombiItem>? combiItems = GetCombiItems(generalCombination, id);

        if (combiItems == null || typeOfCombi == TypeCalculationCombiEC.Comb_Unknown)
        {
            return null;
        }
        
        BimApiLink.BimApi.IdeaCombiInput ideaCombination = new BimApiLink.BimApi.IdeaCombiInput(id)
        {
            Name = generalCombination.NAME,
            CombiItems = combiItems,
            TypeCalculationCombi = typeOfCombi,
            TypeCombiEC = TypeOfCombiEC.Ecd_UserDef
        };

        ideaLogger.LogInformation($"Created load combi with id '{id}' and name '{ideaCombination.Name}'");
        return ideaCombination;
    }

    private List<BimApi.IIdeaCombiItem>? GetCombiItems(CombinationDetail midasCombi, string id)
    {
        // Three lookups are read on each call: static load case name to id, combination id to
        // detail, and combination name to id.
        Dictionary<string, string> staticLoadCasesByName = this.client.GetStaticLoadCasesByName();
        Dictionary<string, CombinationDetail> allCombis = this.client.GetGeneralCombinations();
        Dictionary<string, string> allCombisByName = this.client.GetGeneralCombinationsByName(); 
        List<BimApi.IIdeaCombiItem> retVal = new();

        // Get is called only for its effect of creating the envelope load case; the returned
        // object is discarded.
        if (IsThereAnyEnvelopeCombi(midasCombi.vCOMB, allCombis, allCombisByName))
        {
            Get<BimApi.IIdeaLoadCase>(new LoadIdentifier(id, LoadCaseIdentifierType.EnvelopeCombination));
            return null;
        }

        foreach (Combination combiItem in midasCombi.vCOMB)
        {
            if (combiItem.ANAL == "ST")
            {
                // The dictionary indexer throws KeyNotFoundException if the entry names a load
                // case missing from the static load cases.
                BimApi.IIdeaLoadCase loadCaseIdentifier = Get<BimApi.IIdeaLoadCase>(new LoadIdentifier(staticLoadCasesByName[combiItem.LCNAME], LoadCaseIdentifierType.LoadCase));

                // The item id joins both names; combination "C1" with load case "DL" gives
                // "combi:C1_lc:DL".
                BimApi.IIdeaCombiItem item = new BimApiLink.BimApi.IdeaCombiItem("combi:" + midasCombi.NAME + "_lc:" + combiItem.LCNAME)
                {
                    Coeff = combiItem.FACTOR,
                    LoadCase = loadCaseIdentifier
                };
                retVal.Add(item);
            }
            else if (combiItem.ANAL == "CB")
            {
                // A nested combination inside an envelope becomes an envelope load case, and
                // inside a linear combination it becomes a combination-in-combination load case;
                // with any other iTYPE the entry is skipped and the loop continues.
                if (midasCombi.iTYPE == 1)
                {
                    Get<BimApi.IIdeaLoadCase>(new LoadIdentifier(id, LoadCaseIdentifierType.EnvelopeCombination));
                    return null;
                }

                if (midasCombi.iTYPE == 0)
                {
                    Get<BimApi.IIdeaLoadCase>(new LoadIdentifier(id, LoadCaseIdentifierType.CombinationInCombination));
                    return null;
                }
            }
            else
            {
                 // Any analysis code other than "ST" or "CB" is also handled as an envelope load
                 // case.
                 Get<BimApi.IIdeaLoadCase>(new LoadIdentifier(id, LoadCaseIdentifierType.EnvelopeCombination));
                return null;
            }
        }
        return retVal;
    }

    /// <summary>
    /// Searches depth-first through nested "CB" entries and returns true at the first one whose
    /// combination has iTYPE 1; entries whose name or id is not found in the lookups are ignored.
    /// </summary>
    public static bool IsThereAnyEnvelopeCombi(List<Combination> combiItems, Dictionary<string, CombinationDetail> allCombis, Dictionary<string, string> allCombisByName)
    {
        foreach (Combination combiItem in combiItems)
        {
            if (combiItem.ANAL == "CB" && allCombisByName.TryGetValue(combiItem.LCNAME, out string? combiId) && allCombis.TryGetValue(combiId, out CombinationDetail? combi))
            {
                if (combi.iTYPE == 1)
                {
                    return true;
                }
                if (IsThereAnyEnvelopeCombi(combi.vCOMB, allCombis, allCombisByName))
                {
                    return true;
                }
            }
        }
        return false;
    }
    
    private TypeCalculationCombiEC GetTypeOfCombi(int midasCombiType)
    {
        // Type 0 maps to linear and 1 to nonlinear; any other value gives Comb_Unknown, which
        // makes Create return null.
        return midasCombiType switch
        {
            0 => TypeCalculationCombiEC.Comb_Linear,
            1 => TypeCalculationCombiEC.Comb_NonLin,
            _ => TypeCalculationCombiEC.Comb_Unknown
        };
    }
}
