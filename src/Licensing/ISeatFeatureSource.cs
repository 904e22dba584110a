/*
 * Declares an internal contract for getting and setting a list of seat features.
 */
using System.Collections.Generic;

namespace Licensing {
    internal interface ISeatFeatureSource {
        List<PrideZa.License.Seat.IFeature> GetFeatures();
        void SetFeatures(List<PrideZa.License.Seat.IFeature> features);
    }
}
