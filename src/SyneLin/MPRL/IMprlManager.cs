namespace SyneLin.MPRL
{
	/// <summary>Looks up the elements of the section and material library (MPRL) and their headers.</summary>
	public interface IMprlManager : IGetMprlElement
	{
		/// <summary>
		/// The header of the element named <paramref name="elementName"/> that passes <paramref name="filter"/>, in table
		/// <paramref name="mprlTableId"/> or, with Guid.Empty, in any table; null if none.
		/// </summary>
		MprlModel.IMprlElementHeader GetMprlElementHeader(string elementName, System.Guid mprlTableId, MprlModel.IMprlFilter filter);
	}
}
