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
		Fundamental,
		Accidental,
		Characteristic,
		Frequent,
		QuasiPermanent,
		FatigueMax,
		FatigueMin,
		Prestressing,
	}
}
