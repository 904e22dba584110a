/*
 * Reports a license seat's reserved features and validity window, all derived from the seat token
 * given to the constructor; features are computed once at construction, while both dates are
 * re-read from the token on each access.
 */
using System;
using System.Collections.Generic;
using PrideZa.License.Seat;

namespace Licensing
{
    internal class SeatStatus : ISeatStatus
    {
        private readonly List<IFeature> reservedFeatures;
        private readonly SeatToken seatToken;

        private SeatStatus() { }

        public SeatStatus(SeatToken seatToken)
        {
            this.seatToken = seatToken;
            reservedFeatures = FeatureIdExtensions.ToFeatures(SharedInstanceHolder090.cf0c90812bdad721b6a40083ca8b3499d(seatToken));
        }

        /// <summary>
        /// Returns the stored list itself, so any change a caller makes to it shows up in every
        /// later read.
        /// </summary>
        public List<IFeature> ReservedFeatures => reservedFeatures;

        public DateTime ValidFrom => SharedInstanceHolder089.cf0c90812bdad721b6a40083ca8b3499d(seatToken);

        public DateTime ValidTo => SharedInstanceHolder017.cf0c90812bdad721b6a40083ca8b3499d(seatToken);
    }
}
