/*
 * Implements the requested-features storage without any storage. Loading always returns null after
 * an informational log, and storing throws NotSupportedException before the callback is invoked.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using Destructurama.Attributed;
using PrideZa.Diagnostics;
using PrideZa.License.Seat;
using PrideZa.License.Tools;

namespace PrideZa.License.Tools;

/// <summary>
/// The JSON storage for the requested features configuration.
/// </summary>
internal class RequestedFeaturesConfigurationJsonStorage : IRequestedFeaturesConfigurationJsonStorage
{
	private static readonly PrideZa.Diagnostics.IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("license.seat.reqfstorage", LoggerCreationOptions.None);

	/// <inheritdoc/>
	public Dictionary<FeatureId, IRequestedFeature>? LoadRequestedFeatures()
	{
		ideaLogger.LogInformation("Loading of the requested features is not supported.");
		// Null is the only result, so no dictionary is ever returned.
		return null;
	}

	public System.Threading.Tasks.Task StoreRequestedFeaturesAsync(Func<Dictionary<FeatureId, IRequestedFeature>, System.Threading.Tasks.Task> configureRequestedFeaturesFunc)
	{
		// The passed callback is never called.
		throw new NotSupportedException("Storing of the features configuration is not supported.");
	}
}
