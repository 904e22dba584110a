/*
 * Creates a by-name IDEA material from the MIDAS material with the given id. The MIDAS name is
 * kept as is, and the type code is mapped to steel or concrete.
 */
namespace IdeaMidasCivilNXPlugin.Importers;

#nullable enable

using System;
using BimApi = PrideZa.BimApi;
using BimApiLink = PrideZa.BimApiLink;
using IdeaMidasCivilNXPlugin.Identifiers;
using PrideZa.BimApiLink.BimApi;
using PrideZa.BimApiLink.Importers;
using PrideZa.Diagnostics;
using MidasNX.Contracts.Interfaces;
using MidasNX.Contracts.Models;

internal class MaterialImporter : StringIdentifierImporter<BimApi.IIdeaMaterial>
{
    private readonly IMidasNXClient client;
    private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("ideamidascivilnxplugin.importers.materialimporter");

    public MaterialImporter(IMidasNXClient client)
    {
        this.client = client;
    }

    public override BimApi.IIdeaMaterial? Create(string id)
    {
        ideaLogger.LogDebug($"Creating material with id '{id}'");

        Material midasMaterial = this.client.GetMaterial(id);
        // The material is keyed by the MIDAS id, while its name comes from MIDAS, so two ids with
        // the same name stay separate.
        BimApiLink.BimApi.IdeaMaterialByName ideaMaterial = new BimApiLink.BimApi.IdeaMaterialByName(id)
        {
            MaterialType = ConvertMaterialType(midasMaterial.TYPE),
            Name = midasMaterial.NAME,
        };

        ideaLogger.LogInformation($"Created material with id '{id}' and name '{ideaMaterial.Name}'");
        return ideaMaterial;
    }

    /// <summary>
    /// Only "CONC" and "STEEL" are accepted; any other code throws NotImplementedException, which
    /// aborts Create without producing a material.
    /// </summary>
    private static BimApi.MaterialType ConvertMaterialType(string midasMaterialType)
    {
        return midasMaterialType switch
        {
            "CONC" => BimApi.MaterialType.Concrete,
            "STEEL" => BimApi.MaterialType.Steel,
            _ => throw new NotImplementedException($"Import of material type {midasMaterialType} is not supported. Please select objects only with supported material types (steel and concrete).")
        };
    }
}
