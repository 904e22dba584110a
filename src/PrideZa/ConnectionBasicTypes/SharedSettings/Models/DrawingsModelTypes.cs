using System;

namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
	/// <summary>
	/// The model pictures the report takes for a project item; any combination can be set.
	/// </summary>
	[Flags]
	public enum DrawingsModelTypes
	{
		Axonometry = 1,
		DirectionX = 2,
		DirectionY = 4,
		DirectionZ = 8,
		CrossSections = 16,
		Gallery = 32,
		Clipbox = 64,
	}
}
