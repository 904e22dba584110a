namespace CI.ApplicationSettings.PreDesign
{
	/// <summary>
	/// Whether a <see cref="WeldSizeType"/> gives the leg or the throat of a fillet weld.
	/// </summary>
	public static class WeldSizeTypeExtensions
	{
		public static bool IsLegSize(this WeldSizeType weldSizeType) => weldSizeType == WeldSizeType.LegSize;

		/// <summary>Every kind but the leg size gives the throat.</summary>
		public static bool IsThroatThickness(this WeldSizeType weldSizeType) => !weldSizeType.IsLegSize();
	}
}
