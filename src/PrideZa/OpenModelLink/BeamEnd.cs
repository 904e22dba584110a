namespace PrideZa.OpenModelLink
{
	/// <summary>Which part of a member meets the connection.</summary>
	internal enum BeamEnd
	{
		eStart,
		eEnd,
		eMid,
	}
}
