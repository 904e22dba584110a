/*
 * Builds the cross-section items offered for conversion and writes the chosen outputs back into
 * the model. GetItemForConversions uses a parametric section's "Comment" string as the input in
 * place of its name, while ConverseItem matches items against both the name and the comment. An
 * item keyed by a comment can therefore rewrite the comment text in place.
 */
using System.Collections.Generic;
using System.Linq;
using PrideZa.Conversion;
using PrideZa.Conversion.Service;
using PrideZa.Conversion.Service.ConversionItemProviders;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;


namespace PrideZa.TeklaCBFEM.Conversion
{
  using Conversion = PrideZa.Conversion.Service.Conversion;

  public class ConversionCrosssectionProviderTS : ConversionCrosssectionProvider
	{
		#region Constructors

    public ConversionCrosssectionProviderTS(CountryCode countryCode, string appName, string projectName) : base(countryCode, appName, projectName)
    {
		}
    

		#endregion

		#region Public functions from ConversionItemProviderBase<OpenModel>

		public override List<IConversionItem> GetItemForConversions(OpenModel openModel)
    {
			List<IConversionItem> converted = new();
      // A null model yields an empty list rather than an exception.
      if (openModel == null) return converted;
			foreach (CrossSection crossSection in openModel.CrossSections.EnsureNotNull())
			{
        if(crossSection is CrossSectionParameter csStd)
        {
          // Only a parameter named exactly "Comment" whose type is ParameterString is used as the
          // input.
          Parameter commentParameter = csStd.Parameters.FirstOrDefault(parameter => parameter.Name == "Comment");
          if (commentParameter is ParameterString commentParameterString)
          {
            // Each comment value is listed at most once, so two sections with comment "X" share
            // one item.
            IConversionItem exists = converted.FirstOrDefault(conversionItem => conversionItem.Input == commentParameterString.Value);
            if (exists == null)
            {
              converted.Add(CreateConversion(commentParameterString.Value, GroupName));
              // Skipping ahead keeps the section's name out of the list when its comment was
              // added.
              continue;
            }
          }
        }
				// Reached when there is no string comment or that comment is already listed. Names
				// are added without a duplicate check.
				converted.Add(CreateConversion(crossSection.Name, GroupName));
			}
			return converted;
		}

		public override void ConverseItem(List<IConversionItem> conversions, OpenModel openModel)
		{
      for(int i = 0; i < openModel.CrossSections.Count; i++) 
      {
        var csItem = openModel.CrossSections[i];
				// The name is replaced only when a matching item has a non-empty Output. For
				// example, Input "IPE200" with Output "IPE 200" renames the section.
				IConversionItem item = conversions.Find(c => c != null && c.Input == csItem.Name);
				if (!string.IsNullOrEmpty(item?.Output))
				{
					csItem.Name = item.Output;
				}
        if (csItem is CrossSectionParameter csStd)
        {
          Parameter commentParameter = csStd.Parameters.FirstOrDefault(parameter => parameter.Name == "Comment");
          if (commentParameter is ParameterString commentParameterString)
          {
            var commentConversionItem = conversions.Find(m => m.Input == commentParameterString.Value);
            // Only Automatic or Manual items change the comment, and a null or empty Output leaves
            // it unchanged.
            if (commentConversionItem?.Method == ConversionMethod.Automatic || commentConversionItem?.Method == ConversionMethod.Manual)
            {
              if (!string.IsNullOrEmpty(commentConversionItem.Output))
              {
                commentParameterString.Value = commentConversionItem.Output;
              }
            }
          }
        }
      }
		}
		#endregion
	}
}
