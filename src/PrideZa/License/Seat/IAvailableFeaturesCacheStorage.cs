/*
 * Loads and stores the list of available features in a cache.
 */
using System.Collections.Generic;
using PrideZa.License.Tools;

namespace PrideZa.License.Seat
{
	internal interface IAvailableFeaturesCacheStorage
	{
		List<IFeature> LoadAvailableFeatures();

		void StoreAvailableFeatures(List<IFeature> features);
	}
}
