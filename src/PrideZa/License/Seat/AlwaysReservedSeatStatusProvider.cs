/*
 * Seat status provider that needs no reservation step: ensuring a seat completes at once, each
 * status query yields a fresh AlwaysReservedSeatStatus, and listing available seats throws
 * NotSupportedException.
 */
using PrideZa.License.Auth;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.License.Seat
{
	public class AlwaysReservedSeatStatusProvider : ISeatStatusProvider
	{
		public AlwaysReservedSeatStatusProvider()
		{
		}

		public Task EnsureSeatReservedAsync(FeatureId[] checkedFeatures, CancellationToken cancellationToken)
		{
			return Task.CompletedTask;
		}

		public Task<List<IFeatureSeatStatus>> GetAllAvailableSeatStatus()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// The sign-in mode and cancellation token are not used.
		/// </summary>
		public Task<ISeatStatus> GetSeatStatusAsync(EmbeddedOperationMode signInMode, CancellationToken cancellationToken)
		{
			return Task.FromResult<ISeatStatus>(new AlwaysReservedSeatStatus());
		}
	}
}
