/*
 * Builds an IDEA cross-section for a MIDAS section id. It fetches the section from the client,
 * normalises its name through a conversion set that is built once and shared, and resolves the
 * material through the importer's Get. It then tries a parametric conversion. A user-database
 * section with a known shape code whose converter succeeds becomes a by-parameters cross-section.
 * Everything else becomes a by-name cross-section keyed by the identifier's string id. The static
 * unit on CssByParametersConverter is set before every parametric conversion, so its value is
 * shared by all instances.
 */
namespace IdeaMidasCivilNXPlugin.Importers;

#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;

using BimApi = PrideZa.BimApi;
using BimApiLink = PrideZa.BimApiLink;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using PrideZa.BimApiLink.BimApi;
using PrideZa.BimApiLink.Importers;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.PluginAdapter;
using PrideZa.PluginsTools.CrossSectionConversions;
using IdeaMidasCivilNXPlugin.CssConverters;
using IdeaMidasCivilNXPlugin.Identifiers;
using MidasNX.Contracts.Interfaces;
using MidasNX.Contracts.Models;

internal class CrossSectionImporter : AbstractImporter<BimApi.IIdeaCrossSection>
{
    private readonly IMidasNXClient client;
    private readonly Utils.IUnitConverter unitConverter;
    private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("ideamidascivilnxplugin.importers.crosssectionimporter");
    /// <summary>
    /// Lazy defers building the converters until the first name conversion, and every importer
    /// instance then reuses the same set.
    /// </summary>
    private static readonly Lazy<CssConversions> conversions = new(BuildConversions);

    private static CssConversions Conversions => conversions.Value;

    public CrossSectionImporter(IMidasNXClient client, Utils.IUnitConverter unitConverter)
    {
        this.client = client;
        this.unitConverter = unitConverter;
    }

    public override BimApi.IIdeaCrossSection Create(BimApiLink.Identifiers.Identifier<BimApi.IIdeaCrossSection> identifier)
    {
        // The concrete identifier type is needed because Id and MaterialId are read from it; any
        // other identifier type throws ArgumentException.
        CrossSectionIdentifier? cssIdentifier = identifier as CrossSectionIdentifier
                                                ?? throw new ArgumentException("Parameter must be of type CrossSectionIdentifier.", nameof(identifier));

        ideaLogger.LogDebug($"Creating cross-section with id '{cssIdentifier.Id}'");
        Section midasCss = this.client.GetSection(cssIdentifier.Id);

        string prideZaCssName = ConvertCrosssectionName(midasCss.SECT_NAME);

        // get IDEA material
        BimApi.IIdeaMaterial ideaMaterial = Get<BimApi.IIdeaMaterial>(cssIdentifier.MaterialId);

        // A null result here means the section is not DBUSER, has DATATYPE 1, has an unlisted
        // shape code, or its shape converter failed; each of these falls through to the by-name
        // cross-section below.
        BimApi.IIdeaCrossSection ideaCss = GetCrossSectionByParameters(midasCss, prideZaCssName, ideaMaterial);

        if (ideaCss != null)
        {
            return ideaCss;
        }

        // The by-name cross-section is keyed by the identifier's string id, while the parametric
        // one is keyed by the converted name.
        BimApiLink.BimApi.IdeaCrossSectionByName ideaCssByName = new BimApiLink.BimApi.IdeaCrossSectionByName(cssIdentifier.GetStringId())
        {
            Name = prideZaCssName,
            Material = ideaMaterial,
        };

        ideaLogger.LogInformation($"Created cross-section with id '{cssIdentifier.Id}' and name '{ideaCssByName.Name}'");
        return ideaCssByName;
    }

    private static CssConversions BuildConversions()
    {
        // The converters log through the importer's own logger, wrapped in a PluginLogger adapter.
        var builder = new CssConversionBuilder(new PrideZa.Diagnostics.PluginAdapter.PluginLogger(ideaLogger));
        builder
            .Register(new CssConverters.RolledIConverter())
            .Register(new CssConverters.RolledUConverter())
            .Register(new CssConverters.ShsOrRhsConverter());
        return builder.Build();
    }

    /// <summary>
    /// Method to convert midas cross-section name to the format that can be parsed into parameters on ida-statica
    /// </summary>
    /// <param name="midasCssName">cross-section name from midas</param>
    /// <returns>converted cross-section name</returns>
    private static string ConvertCrosssectionName(string midasCssName)
    {
        return Conversions.ConvertCrossSectionName(midasCssName);
    }

    /// <summary>
    /// Method to convert midas cross-section to ida-statica cross-section by parameters
    /// </summary>
    /// <param name="midasCss">cross-section from midas</param>
    /// <param name="midasCssName">cross-section name from midas</param>
    /// <param name="ideaMaterial">cross-section material</param>
    /// <returns>converted cross-section</returns>
    private BimApiLink.BimApi.IdeaCrossSectionByParameters GetCrossSectionByParameters(Section midasCss, string midasCssName, BimApi.IIdeaMaterial ideaMaterial)
    {
        // Only sections of type "DBUSER" are considered for parametric import; any other type
        // returns null so Create builds a by-name cross-section.
        if (midasCss.SECTTYPE != "DBUSER")
        {
            return null;
        }

        // DATATYPE 1 is also excluded from parametric import and goes by name.
        if (midasCss.SECT_BEFORE.DATATYPE == 1)
        {
            return null;
        }

        // This is a static field, so it must be assigned before the shape switch on every call;
        // otherwise a converter would use whatever unit the last call left there.
        CssConverters.CssByParametersConverter.midasUnit = this.unitConverter.LengthUnit;

        // create new cross-section by its parameters
        BimApiLink.BimApi.IdeaCrossSectionByParameters ideaCssByParameters = new BimApiLink.BimApi.IdeaCrossSectionByParameters(midasCssName)
        {
            Name = midasCssName,
            Material = ideaMaterial,
            Parameters = new HashSet<Parameter>(),
        };

        SectionI sectionI = midasCss.SECT_BEFORE.SECT_I;
        // The shape code picks one converter, which fills Parameters and reports success; for
        // example "2C" goes to the double-channel converter, while an unlisted code such as "X"
        // yields false and the section falls back to by-name.
        bool result = midasCss.SECT_BEFORE.SHAPE switch
        {
            "C" => CssConverters.CssByParametersConverter.ConvertRolledChannelCss(sectionI, ideaCssByParameters),
            "H" => CssConverters.CssByParametersConverter.ConvertICss(sectionI, ideaCssByParameters),
            "T" => CssConverters.CssByParametersConverter.ConvertTCss(sectionI, ideaCssByParameters),
            "B" => CssConverters.CssByParametersConverter.ConvertWeldedBoxCss(sectionI, ideaCssByParameters),
            "P" => CssConverters.CssByParametersConverter.ConvertRolledChsCss(sectionI, ideaCssByParameters),
            "2C" => CssConverters.CssByParametersConverter.ConvertDoubleChannelCss(sectionI, ideaCssByParameters),
            "UTD" => CssConverters.CssByParametersConverter.ConvertInvertedTCss(sectionI, ideaCssByParameters),
            "SR" => CssConverters.CssByParametersConverter.ConvertCircleCss(sectionI, ideaCssByParameters),
            "L" => CssConverters.CssByParametersConverter.ConvertAngleCss(sectionI, ideaCssByParameters),
            "2L" => CssConverters.CssByParametersConverter.ConvertDoubleAngleCss(sectionI, ideaCssByParameters),
            "CC" => CssConverters.CssByParametersConverter.ConvertColdFormedChannelCss(sectionI, ideaCssByParameters),
            _ => false
        };

        if (!result)
        {
            return null;
        }

        // Only after a successful conversion is the converted name attached as a "PreferredByName"
        // string parameter next to the dimensional parameters.
        ideaCssByParameters.Parameters.Add(new ParameterString()
        {
            Name = "PreferredByName",
            Value = midasCssName
        });

        return ideaCssByParameters;
    }
}
