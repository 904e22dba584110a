namespace PrideZa.OpenModelLink
{
	/// <summary>Kind of the part a weld joins.</summary>
	internal enum AsObjectType
	{
		Beam,
		Plate,
	}
}
