/*
 * Creates IDEA load cases from load identifiers. A plain static load case is read from the client,
 * typed through GetLoadType and put in the "grouped" load group. An envelope or
 * combination-in-combination identifier is turned into a steel-weight-generator load case in the
 * "ungrouped" group. That load case is named after the MIDAS combination plus a suffix. Both
 * groups are resolved by string id through Get.
 */
namespace IdeaMidasCivilNXPlugin.Importers;

using System;
using BimApi = PrideZa.BimApi;
using BimApiLink = PrideZa.BimApiLink;
using PrideZa.BimApiLink.BimApi;
using PrideZa.BimApiLink.Importers;
using IdeaMidasCivilNXPlugin.Identifiers;
using PrideZa.Diagnostics;
using MidasNX.Contracts.Interfaces;
using MidasNX.Contracts.Models;
using SyneLin.OpenModel.Loading;

internal class LoadCaseImporter : AbstractImporter<BimApi.IIdeaLoadCase>
{
    public LoadCaseImporter(IMidasNXClient client)
    {
        this.client = client;
    }

    private readonly IMidasNXClient client;
    private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("ideamidascivilnxplugin.importers.loadcaseimporter");

    public override BimApi.IIdeaLoadCase Create(BimApiLink.Identifiers.Identifier<BimApi.IIdeaLoadCase> identifier)
    {
        // Other identifier types throw ArgumentException, because LoadCaseType and Id are read
        // from this type.
        LoadIdentifier? loadIdentifier = identifier as LoadIdentifier
                                             ?? throw new ArgumentException("Parameter must be of type LoadIdentifier.", nameof(identifier));

        ideaLogger.LogDebug($"Creating load case with id '{loadIdentifier.Id}'");
        if (loadIdentifier.LoadCaseType == LoadCaseIdentifierType.LoadCase)
        {
            StaticLoadCase staticLoadCase = client.GetStaticLoadCase(loadIdentifier.Id);

            (LoadCaseType loadCaseType, LoadCaseSubType loadCaseSubType, VariableType variableType) = GetLoadType(staticLoadCase.TYPE);
            BimApiLink.BimApi.IdeaLoadCase ideaLoadCase = new BimApiLink.BimApi.IdeaLoadCase(loadIdentifier)
            {
                Name = staticLoadCase.NAME,
                LoadType = loadCaseType,
                Type = loadCaseSubType,
                Variable = variableType,
                LoadGroup = Get<BimApi.IIdeaLoadGroup>("grouped")
            };

            ideaLogger.LogInformation($"Created load case with id '{loadIdentifier.Id}' and name '{ideaLoadCase.Name}'");
            return ideaLoadCase;
        }

        // Every identifier that is not a plain load case reaches this point; EnvelopeCombination
        // gets "-envelopecombi" and any other type gets "-combiincombi", so an envelope named
        // "ULS1" yields "ULS1-envelopecombi".
        string loadCaseNameAppendix = (loadIdentifier.LoadCaseType == LoadCaseIdentifierType.EnvelopeCombination) ? "-envelopecombi" : "-combiincombi";

        // The combination is fetched with the same id that LoadCombinationImporter passed when it
        // gave up on building combi items.
        CombinationDetail generalCombination = client.GetGeneralCombination(loadIdentifier.Id);

        /// Temporary fix - Since load cases and combinations are not switchable yet and converter otherwise fails (empty combi items),
        /// we make all combinations as SW Generator load cases with appropriate naming
        BimApiLink.BimApi.IdeaLoadCase ideaLoadCaseFromCombination = new BimApiLink.BimApi.IdeaLoadCase(loadIdentifier)
        {
            Name = generalCombination.NAME + loadCaseNameAppendix,
            LoadType = LoadCaseType.SteelWeightGenerator,
            Type = LoadCaseSubType.Permanent,
            Variable = VariableType.Fixed,
            LoadGroup = Get<BimApi.IIdeaLoadGroup>("ungrouped")
        };

        return ideaLoadCaseFromCombination;
    }

    private static (LoadCaseType, LoadCaseSubType, VariableType) GetLoadType(string midasLoadCaseType)
    {
        // Only "D" maps to Permanent; "L", "S", "W", "T" and any unlisted code all map to
        // O3UserDefined, and every result uses the Permanent subtype and Variable variable type.
        return midasLoadCaseType switch
        {
            "D" => (LoadCaseType.Permanent, LoadCaseSubType.Permanent, VariableType.Variable),
            "L" or "S" or "W" or "T" => (LoadCaseType.O3UserDefined, LoadCaseSubType.Permanent, VariableType.Variable),
            _ => (LoadCaseType.O3UserDefined, LoadCaseSubType.Permanent, VariableType.Variable),
        };
    }
}
