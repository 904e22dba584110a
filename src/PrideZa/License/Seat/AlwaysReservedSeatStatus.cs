/*
 * Seat status that reserves nothing yet never expires, since its validity spans DateTime.MinValue
 * to DateTime.MaxValue.
 */
using PrideZa.License.Auth;
using System;
using System.Collections.Generic;

namespace PrideZa.License.Seat
{
	public class AlwaysReservedSeatStatus : ISeatStatus
	{
		public AlwaysReservedSeatStatus()
		{
		}

		public List<IFeature> ReservedFeatures => new List<IFeature>();

		/// <summary>
		/// Each read returns a new empty list, and any assigned value is discarded.
		/// </summary>
		public List<IFeatureSeatStatus> NumberOfSeatsStatus {
			get { return new List<IFeatureSeatStatus>(); }
			set { }
		}

		public DateTime ValidFrom => DateTime.MinValue;

		public DateTime ValidTo => DateTime.MaxValue;
	}
}
