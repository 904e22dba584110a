namespace SyneLin.MPRL
{
	/// <summary>
	/// Reads the elements of the tables of the section and material library (MPRL). Handed to the
	/// cross-section conversions here, which build sections from their shape alone; the reading member
	/// its implementations carry (MprlServiceAdapter) waits on the MPRL element model, not in this code base yet.
	/// </summary>
	public interface IGetMprlElement
	{
	}
}
