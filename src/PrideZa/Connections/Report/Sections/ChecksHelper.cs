/*
 * Static helpers for the check report sections. They pick the governing result, reduce bolt
 * results to one per assembly, group connector results by plate to request row images, and test
 * whether anchors have both tension and compression results.
 */
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Model;
using PrideZa.Connections.Report.Providers;
using PrideZa.Diagnostics;
using PrideZa.ReportTools.ReportBuilder.ImagesForRows;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.Connections.Report.Sections
{
    internal static class ChecksHelper
    {
        public static IEnumerable<T> GetExtremeResultAsMaxUnityCheck<T>(IEnumerable<T> results) 
            where T: BaseCheckResData, new()
        {
            // Sorts by ascending CheckStatus, then by descending MaxUnityCheck. Among equal
            // statuses, unity checks of 0.8 and 1.2 pick the 1.2 result. Empty input gives an
            // empty sequence; otherwise the result has exactly one item.
            T? result = results.OrderBy(x => x.CheckStatus).ThenByDescending(x => x.MaxUnityCheck).FirstOrDefault();
            return result == null ? [] : [result];
        }

        public static IList<BoltCheckResData> GetDesignDataResults(IList<BoltCheckResData> results)
        {
            // Keeps the first result seen for each BoltAssemblyName, in first-occurrence order.
            return results.GroupBy(x => x.BoltAssemblyName).Select(x => x.First()).ToList();
        }

        public static IImagesForRows GetImagesForRows(IImagesForRowsProvider imagesForRowsProvider, IList<BaseCheckResData> results, IConnectionModel connectionModel, string headerLabel)
        {
            IDictionary<int, IEnumerable<BaseCheckResData>> groupedCheckResults = GetGroupedConnectorResults(results, connectionModel);
            return imagesForRowsProvider.GetImages(headerLabel, groupedCheckResults, connectionModel);
        }

        /// <summary>
        /// Transform Id of connector of checkResultsData to Id of connectionModel's plate.
        /// </summary>
        private static IDictionary<int, IEnumerable<BaseCheckResData>> GetGroupedConnectorResults(IEnumerable<BaseCheckResData> results, IConnectionModel connectionModel)
        {
            Dictionary<int, IEnumerable<BaseCheckResData>> keyValues = [];

            // Grids are grouped by the plate of their first connected part, so every grid needs at
            // least one connected part or First throws.
            foreach (var fastenerGrids in connectionModel.ConnectorGrids.Values.GroupBy(fastenerGrid => fastenerGrid.ConnectedParts.First().Plate))
            {
                var connectorIDs = fastenerGrids.SelectMany(fastenerGrid => fastenerGrid.Fasteners.Select(connector => connector.UniqueId));
                // The matches stay an unmaterialized query that is re-evaluated each time the
                // dictionary value is enumerated. Plates with no matching result get no entry.
                var groupedCheckResults = results.Where(checkResData => connectorIDs.Contains(checkResData.Id));

                if (groupedCheckResults.Any())
                {
                    keyValues.Add(fastenerGrids.Key.UniqueId, groupedCheckResults);
                }
            }

            return keyValues;
        }

        public static bool AreAnchorsTensionedAndCompressed(this CheckResultsData? results)
        {
            // True only when both the anchor tension and anchor compression lists are non-null and
            // non-empty.
            return results?.BoltsAnchor?.Any() is true && results.BoltsAnchorCompression?.Any() is true;
        }
    }
}
