/*
 * Implements the requested-features storage contract without touching any storage. Loading logs an
 * error and yields null, and storing throws before the callback is ever run.
 */
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Threading.Tasks;

namespace Licensing
{
    internal class RequestedFeaturesJsonStorage : IRequestedFeaturesConfigurationJsonStorage
    {
        private static readonly IIdeaLogger logger = PrideZa.Diagnostics.LoggerFactory.Create("RequestedFeatures", LoggerCreationOptions.Default);

        public Dictionary<FeatureId, IRequestedFeature> LoadRequestedFeatures()
        {
            try
            {
                throw new System.NotSupportedException("This code should not be called and will be removed.");
            }
            catch (Exception exc)
            {
                logger.Error("LoadRequestedFeatures method not implemented.", exc);
                // Callers get null instead of an exception, so a null result has to be read as "no
                // features loaded".
                return null;
            }
        }

        public Task StoreRequestedFeaturesAsync(Func<Dictionary<FeatureId, IRequestedFeature>, Task> configureRequestedFeaturesFunc)
        {
            // The exception is thrown synchronously at the call, not returned as a faulted Task,
            // and the passed function is never invoked.
            throw new System.NotSupportedException("This code should not be called and will be removed.");
        }
    }
}
