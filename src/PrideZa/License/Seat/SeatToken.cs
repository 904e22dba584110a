using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.License.Tools;

namespace PrideZa.License.Seat
{
	/// <summary>Token of a reserved seat: the machine it is bound to and the features reserved on it.</summary>
	public class SeatToken : JwtTokenBase
	{
		public SeatToken(string plainTextValue)
			: base(plainTextValue)
		{
			ReservedFeatures = Jwt.Claims.Where(c => c.Type == "feature")
				.Select(c => Enum.TryParse(c.Value, true, out FeatureId id) ? (FeatureId?)id : null)
				.Where(id => id.HasValue)
				.Select(id => id.Value)
				.ToList();
		}

		public string HardwareId => Claim("hardwareId");

		public List<FeatureId> ReservedFeatures { get; }
	}
}
