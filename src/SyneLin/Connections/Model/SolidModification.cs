namespace SyneLin.Connections.Model
{
	/// <summary>
	/// One step of the sequence of modifications (cuts, conversions) applied to the solid of a
	/// member part, kept in ICompoundConnectionPart.ModificationSequence; no caller reads a member
	/// of it yet.
	/// </summary>
	public class SolidModification
	{
	}
}
