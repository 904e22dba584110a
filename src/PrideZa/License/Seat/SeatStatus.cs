using PrideZa.License.Tools;
using System;
using System.Collections.Generic;

namespace PrideZa.License.Seat
{
	/// <summary>
	/// Seat status information.
	/// </summary>
	internal class SeatStatus: ISeatStatus
	{
		#region Fields
		private readonly SeatToken seatToken;
		#endregion

		#region Properties
		/// <summary>
		/// Seat token exp date.
		/// </summary>
		public DateTime ValidTo => this.seatToken.ValidTo;

		/// <inheritdoc />
		public List<IFeature> ReservedFeatures { get; }

		/// <inheritdoc />
		public DateTime ValidFrom	{ get => this.seatToken.ValidFrom; }
		#endregion

		/// <summary>
		/// The constructor
		/// </summary>
		private SeatStatus()
		{
		}
		
		/// <summary>
		/// THe constructor.
		/// </summary>
		/// <param name="seatToken">Seat token.</param>
		public SeatStatus(SeatToken seatToken)
		{
			this.seatToken = seatToken;
			// The feature list is converted once, when the object is built; later changes to the
			// token's features are not reflected.
			this.ReservedFeatures = this.seatToken.ReservedFeatures.ConvertToFeaturesList();
		}
	}
}
