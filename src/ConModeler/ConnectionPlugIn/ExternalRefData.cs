namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// A reference of a library item to data outside it (see ExternalRefType), gathered by the
	/// library commands' AddExternalRefs; no command here adds one yet.
	/// </summary>
	public class ExternalRefData
	{
	}
}
