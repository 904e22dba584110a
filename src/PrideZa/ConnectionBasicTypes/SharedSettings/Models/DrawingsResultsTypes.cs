using System;

namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
	/// <summary>
	/// The result pictures the report takes for a project item; any combination can be set.
	/// </summary>
	[Flags]
	public enum DrawingsResultsTypes
	{
		TrafficLightResults = 1,
		StressStrainResults = 2,
		Gallery = 4,
	}
}
