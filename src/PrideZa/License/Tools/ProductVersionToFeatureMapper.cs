using System;
using PrideZa.Common;
using PrideZa.License.Seat;

namespace PrideZa.License.Tools
{
    /// <summary>
    /// Maps the product version to the feature id.
    /// </summary>
    public static class ProductVersionToFeatureMapper
    {
        /// <summary>
        /// Gets the current version.
        /// </summary>
        /// <param name="productMajorVersion">product version</param>
        /// <returns>feature id</returns>
        /// <exception cref="ArgumentOutOfRangeException">Unknown version.</exception>
        public static FeatureId GetCurrentVersionFeatureId(ProductMajorVersion productMajorVersion)
        {
            // Each supported major version maps to the feature of the same name, for example V23
            // to FeatureId.V23.
            switch (productMajorVersion)
            {
                case ProductMajorVersion.V21:
                    return FeatureId.V21;
                case ProductMajorVersion.V22:
                    return FeatureId.V22;
                case ProductMajorVersion.V23:
                    return FeatureId.V23;
                case ProductMajorVersion.V24:
                    return FeatureId.V24;
                // Any other value throws, so each new major version needs its own case here before
                // it can be licensed.
                default:
                    throw new ArgumentOutOfRangeException($"Unknown version: {productMajorVersion}");
            }
        }
    }
}
