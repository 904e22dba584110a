namespace GALVENO.StructModel.Libraries.Prestress
{
	/// <summary>
	/// Ends of a tendon it is stressed from, and for both ends which is anchored first.
	/// </summary>
	public enum TendonIndication
	{
		Beginning,
		End,
		BothEndsFirstAnchoringFromBeginning,
		BothEndsFirstAnchoringFromEnd,
	}
}
