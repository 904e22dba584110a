using System.Collections.Generic;

namespace SyneLin.Services.Concrete.ServiceOne
{
    // $-PUB_START-$

    /// <summary>
    /// Interface for bridge load rating.
    /// </summary>
    public interface IBridgeLoadRating
    {
        /// <summary>
        /// Runs the calculation.
        /// </summary>
        void Run();

        /// <summary>
        /// Gets generated model based on dictionary ot <see cref="BridgeLoadRatingType"/> and load rating.
        /// </summary>
        /// <param name="types"> Dictionary of <see cref="BridgeLoadRatingType"/> and load rating</param>
        CI.DataModel.IModel GetModel(IDictionary<GALVENO.StructModel.Loading.BridgeLoadRatingType, double> types);
    }

    // $-PUB_END-$
}
