namespace GALVENO.Concrete.SingleCheckProject
{
	public enum CssEffectType
	{
		Sum,
		LoadProcessAnalysis,
	}
}
