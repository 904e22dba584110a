namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>Where the initial state of a staged section comes from.</summary>
	public enum InitialDetermination
	{
		FromCrossSection,
	}
}
