/*
 * Sets up a conversion service that keeps its mapping table in a per-user XML file. On Init it
 * loads the database items and then rebuilds the list of item providers. Only cross-sections use
 * the TS-specific provider from this namespace.
 */
using System;
using System.Windows;
using SyneLin.OpenModel;
using PrideZa.Conversion.Database;
using PrideZa.Conversion.Service.ConversionItemProviders;
using Prism.Services.Dialogs;
using System.IO;
using Path = System.IO.Path;
using PrideZa.Conversion.Service;
using System.Windows.Shell;
using PrideZa.Conversion;
using Prism.Ioc;

namespace PrideZa.TeklaCBFEM.Conversion
{
  public class ConversionServiceTS : ConversionService
  {
    protected readonly string ConversionTSFileName = "ConversionDatabaseTS.xml";

    #region Constructors

    public ConversionServiceTS(IConversionDatabaseItemsProvider conversionDatabaseItemsProvider, IDialogService dialogService) : base(conversionDatabaseItemsProvider, dialogService)
    {
    }

  
    /// <summary>
    /// Resolves to LocalApplicationData\PrideZa\ConversionDatabaseTS.xml, so each Windows user
    /// keeps a separate mapping table.
    /// </summary>
    protected override string GetConversionTablePath()
    {
      // string.Format with no arguments returns the file name unchanged.
      return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PrideZa", string.Format(ConversionTSFileName));
    }


    protected override void Init()
    {
      // The database items are loaded before the providers are created.
      SetConversionDatabaseItems();
      // Clearing first stops a repeated Init from registering each provider twice.
      this.conversionItemProviders.Clear();
      // The project name is null when openModel or its OriginSettings is missing. Each provider
      // receives that same value.
      this.conversionItemProviders.Add(new ConversionSteelMaterialProvider(countryCode, appName, openModel?.OriginSettings?.ProjectName));
      this.conversionItemProviders.Add(new ConversionConcreteMaterialProvider(countryCode, appName, openModel?.OriginSettings?.ProjectName));
      this.conversionItemProviders.Add(new ConversionBoltGradeProvider(countryCode, appName, openModel?.OriginSettings?.ProjectName));
      this.conversionItemProviders.Add(new ConversionWeldMaterialProvider(countryCode, appName, openModel?.OriginSettings?.ProjectName));
      this.conversionItemProviders.Add(new ConversionReinforcingSteelProvider(countryCode, appName, openModel?.OriginSettings?.ProjectName));
      // Steel materials above use the base ConversionSteelMaterialProvider, not
      // ConversionSteelMaterialProviderTS.
      this.conversionItemProviders.Add(new ConversionCrosssectionProviderTS(countryCode, appName, openModel?.OriginSettings?.ProjectName));
    }
    #endregion
  }
}
