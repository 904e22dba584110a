using System;
using PrideZa.SharedSettings.UI.Models;

namespace PrideZa.SharedSettings.UI
{
	/// <summary>
	/// The menu text of a sub-code or an application.
	/// </summary>
	public static class StringValueExtensions
	{
		public static string ToStringValue(this Subcodes subcode)
		{
			return subcode switch
			{
				Subcodes.AISC_360_22_LRFD => StringSubcodes.AISC_360_22_LRFD,
				Subcodes.AISC_360_16_LRFD => StringSubcodes.AISC_360_16_LRFD,
				Subcodes.AISC_360_10_LRFD => StringSubcodes.AISC_360_10_LRFD,
				Subcodes.AISC_360_22_ASD => StringSubcodes.AISC_360_22_ASD,
				Subcodes.AISC_360_16_ASD => StringSubcodes.AISC_360_16_ASD,
				Subcodes.AISC_360_10_ASD => StringSubcodes.AISC_360_10_ASD,
				Subcodes.CSA_S16_19 => StringSubcodes.CSA_S16_19,
				Subcodes.CSA_S16_14 => StringSubcodes.CSA_S16_14,
				Subcodes.EU => StringSubcodes.EU,
				Subcodes.Czechia => StringSubcodes.Czechia,
				Subcodes.Slovak => StringSubcodes.Slovak,
				Subcodes.Austria => StringSubcodes.Austria,
				Subcodes.German => StringSubcodes.German,
				Subcodes.Dutch => StringSubcodes.Dutch,
				Subcodes.Belgium => StringSubcodes.Belgium,
				Subcodes.UnitedKingdom => StringSubcodes.UnitedKingdom,
				Subcodes.Singapore => StringSubcodes.Singapore,
				Subcodes.Poland => StringSubcodes.Poland,
				_ => throw new ArgumentOutOfRangeException(nameof(subcode)),
			};
		}

		public static string ToStringValue(this Application application)
		{
			return application switch
			{
				Application.Connection => StringApplications.Connection,
				Application.Member => StringApplications.Member,
				Application.Detail => StringApplications.Detail,
				Application.Checkbot => StringApplications.Checkbot,
				Application.RCS => StringApplications.RCS,
				_ => throw new ArgumentOutOfRangeException(nameof(application)),
			};
		}
	}
}
