/*
 * Converts feature ids into Feature objects, logging and dropping any id whose Feature constructor
 * throws, so one bad id does not fail the whole list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.Diagnostics;

namespace PrideZa.License.Seat
{
	internal static class FeatureIdListExtension
	{
		public static List<IFeature> ConvertToFeaturesList(this List<FeatureId> featureIds)
		{
			return featureIds.Select(featureId => {
				try
				{
					return new Feature(featureId);
				}
				catch (Exception ex)
				{
					ideaLogger.LogDebug("Convertion of the feature id {FeatureId} failed", ex, featureId);
					return null;
				}
			}).Where(feature => feature != null).ToList<IFeature>();
		}

		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("license.seat.featurelistext");
	}
}
