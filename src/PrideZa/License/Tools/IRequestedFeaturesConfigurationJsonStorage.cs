using System;
using System.Collections.Generic;
using PrideZa.License.Seat;

namespace PrideZa.License.Tools
{
	/// <summary>Stores the requested features as JSON.</summary>
	public interface IRequestedFeaturesConfigurationJsonStorage
	{
		Dictionary<FeatureId, IRequestedFeature> LoadRequestedFeatures();

		System.Threading.Tasks.Task StoreRequestedFeaturesAsync(Func<Dictionary<FeatureId, IRequestedFeature>, System.Threading.Tasks.Task> configureRequestedFeaturesFunc);
	}
}
