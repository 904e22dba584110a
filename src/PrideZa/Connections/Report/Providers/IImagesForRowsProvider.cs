/*
 * Gathers images for report table rows from three inputs: a header label, check results grouped by
 * plate unique ID, and the connection model.
 */
using System.Collections.Generic;
using PrideZa.ReportTools.ReportBuilder.ImagesForRows;
using SyneLin.Connections.Model;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.Connections.Report.Providers
{
	public interface IImagesForRowsProvider
	{
		IImagesForRows GetImages(
			string headerLabel,
			IDictionary<int, IEnumerable<BaseCheckResData>> resultsByPlateUniqueID,
			IConnectionModel connectionModel);
	}
}
