using GALVENO.StructModel.Libraries.CrossSection;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// The connection engine's persistent data of a connection item (the engine that creates it is
	/// not part of this code), with the one member its callers here set: the cross-section factory.
	/// </summary>
	public class ConnItemPersitence
	{
		public ICssFactory CssFactory { get; set; }
	}
}
