namespace PrideZa.Connections.Report
{
	/// <summary>
	/// Resource keys of the report's explanation strings, one constant a key.
	/// </summary>
	public static class Keys
	{
		public const string AbTensile = nameof(AbTensile);

		public const string BaseMetalCheck = nameof(BaseMetalCheck);

		public const string BetaF_SNIP = nameof(BetaF_SNIP);

		public const string BetaZ_SNIP = nameof(BetaZ_SNIP);

		public const string GammaC = nameof(GammaC);

		public const string GammaWm_SNIP = nameof(GammaWm_SNIP);

		public const string Nt = nameof(Nt);

		public const string Nweld_SNIP = nameof(Nweld_SNIP);

		public const string Pb = nameof(Pb);

		public const string Qbh = nameof(Qbh);

		public const string Rbh = nameof(Rbh);

		public const string Rbun = nameof(Rbun);

		public const string Run_SNIP = nameof(Run_SNIP);

		public const string Rwf_SNIP = nameof(Rwf_SNIP);

		public const string Rwun_SNIP = nameof(Rwun_SNIP);

		public const string Rwz_SNIP = nameof(Rwz_SNIP);

		public const string SlipCheck = nameof(SlipCheck);

		public const string SlipGammaB_SNIP = nameof(SlipGammaB_SNIP);

		public const string SlipGammaBtens_SNIP = nameof(SlipGammaBtens_SNIP);

		public const string SlipGammaH_SNIP = nameof(SlipGammaH_SNIP);

		public const string SnipPreloadedBoltCheckNote = nameof(SnipPreloadedBoltCheckNote);

		public const string WeldCheck = nameof(WeldCheck);

		public const string WeldL_SNIP = nameof(WeldL_SNIP);

		public const string WeldLe_SNIP = nameof(WeldLe_SNIP);

		public const string WeldLw_SNIP = nameof(WeldLw_SNIP);

		public const string WeldLwe_SNIP = nameof(WeldLwe_SNIP);

		public const string mi = nameof(mi);

		public const string weldLegSize = nameof(weldLegSize);

		public const string Where = nameof(Where);
	}
}
