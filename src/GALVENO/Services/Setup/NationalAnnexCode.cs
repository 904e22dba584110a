namespace GALVENO.Services.Setup
{
	public enum NationalAnnexCode
	{
		Croatia,
		Czechia,
		Finland,
		General,
		Hungary,
		Norway,
		Poland,
		Romania,
		Sweden,
		Ukraine,
	}
}
