namespace PrideZa.CSiLink.Importers
{
	/// <summary>
	/// Member import of the CSi link; only the insertion value its helpers hand back stands here.
	/// </summary>
	internal class MemberImporter
	{
		/// <summary>
		/// A member's alignment and eccentricity as one insertion value.
		/// </summary>
		internal struct MemberInsertion
		{
		}
	}
}
