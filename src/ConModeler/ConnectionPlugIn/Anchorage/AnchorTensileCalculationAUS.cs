namespace ConModeler.ConnectionPlugIn.Anchorage
{
	/// <summary>
	/// How the steel tension resistance of an anchor is worked out in the Australian checks: as the
	/// steel failure of a fastener (φ_Ms·A_s·f_uf, AS 5216) or as a bolt in tension (φ·A_s·f_uf,
	/// AS 4100).
	/// </summary>
	public enum AnchorTensileCalculationAUS
	{
		AS5216,
		AS4100,
	}
}
