namespace CI.Analysis
{
	/// <summary>
	/// Kind of load combination: the limit state (ULS, SLS, Fire, fatigue) and its design situation.
	/// </summary>
	public enum CombinationType
	{
		ULS,
		ULS_Acc,
		ULS_FatigueResponse,
		ULS_FatigueCyclic,
		SLS,
		SLS_Frequent,
		SLS_QuasiPermanent,
		Fire,
		Fundamental = ULS,
		Accidental = ULS_Acc,
		Characteristic = SLS,
		Frequent = SLS_Frequent,
		QuasiPermanent = SLS_QuasiPermanent,
		FatigueMax = Fire + 1,
		FatigueMin,
		Prestressing,
	}
}
