namespace CI.GraphicModel.Strategy.RegionStrategy
{
	/// <summary>
	/// Colouring of result regions by isobands.
	/// </summary>
	public static class RegionStrategy
	{
		/// <summary>Colour spectrum of a result palette.</summary>
		public enum eTypeColorSpectrum
		{
			Rainbow,
			AquaFuchsia,
			BlueRed,
			Grey,
		}
	}
}
