/*
 * Turns a list of feature ids into feature objects through FeatureFactory.FromId, logging and
 * dropping any id that fails to convert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.Diagnostics;
using PrideZa.License.Seat;

namespace Licensing
{
    internal static class FeatureIdExtensions
    {
        /// <summary>
        /// Logger.
        /// </summary>
        private static IIdeaLogger logger = LoggerCreator.GetLogger(MessageCatalog.GetString(1726), LoggerCreationOptions.Default);

        public static List<IFeature> ToFeatures(this List<FeatureId> featuresIds)
        {
            // A null list throws ArgumentNullException from Select.
            return featuresIds
                .Select(featureId =>
                {
                    try
                    {
                        var feature = FeatureFactory.FromId(featureId);
                        return feature;
                    }
                    catch (Exception ex)
                    {
                        logger.Warn("Error in parsing feature {0}", ex, featureId);
                        // Null marks a failed id and is filtered out by the Where, so ids a, b, c
                        // with b failing yield two features.
                        return null;
                    }
                })
                .Where(feature => feature != null).ToList();
        }
    }
}
