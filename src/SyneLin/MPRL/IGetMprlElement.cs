namespace SyneLin.MPRL
{
	/// <summary>
	/// Reads the elements of the tables of the section and material library (MPRL). Handed to the
	/// cross-section conversions here, which build sections from their shape alone.
	/// </summary>
	public interface IGetMprlElement
	{
		/// <summary>The element named <paramref name="elementName"/> of table <paramref name="mprlTableId"/>.</summary>
		MprlModel.IMprlElement GetMprlElement(string elementName, System.Guid mprlTableId, MprlModel.IMprlFilter filter, string[] nameConversionTable = null);
	}
}
