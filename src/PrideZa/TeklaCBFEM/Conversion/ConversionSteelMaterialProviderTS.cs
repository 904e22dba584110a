/*
 * Creates steel-material conversions that start as automatic, error-free items with a generated
 * default output, tagged with the country, group, application and project.
 */
using PrideZa.Conversion;
using PrideZa.Conversion.Service;
using PrideZa.Conversion.Service.ConversionItemProviders;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Material;

namespace PrideZa.TeklaCBFEM.Conversion
{
  using Conversion = PrideZa.Conversion.Service.Conversion;

	public class ConversionSteelMaterialProviderTS : ConversionSteelMaterialProvider
	{
		#region Constructors

    public ConversionSteelMaterialProviderTS(CountryCode countryCode, string appName, string projectName)
      : base(countryCode,appName, projectName)
    {
		}

		#endregion

		#region Protected functions
    protected override Conversion CreateConversion(Material material, string group)
		{
			var conversion = new Conversion();
			conversion.CountryCode = countryCode.ToString();
			conversion.ItemGroup = group;
			conversion.ConversionError = false;
			// The text from TypeMaterial.Steel is the key that items are matched by. The material
			// object itself is kept in InputDetail.
			conversion.Input = TypeMaterial.Steel(material);
			conversion.ConversionMethod = ConversionMethod.Automatic;
			conversion.InputDetail = material;
			// The output starts as a generated value and may later be changed.
			conversion.Output = ConversionItemGenerator.GetItemMaterial();
			conversion.AppName = appName;
			conversion.ProjectName = projectName;
			return conversion;
		}
		#endregion
	}
}
