using PrideZa.License.Auth;
using System;
using System.Collections.Generic;

namespace PrideZa.License.Seat
{
	/// <summary>The features of a reserved seat and its validity.</summary>
	public interface ISeatStatus
	{
		List<IFeature> ReservedFeatures { get; }

		DateTime ValidFrom { get; }

		DateTime ValidTo { get; }
	}
}
