namespace SyneLin.Connections.Model
{
	/// <summary>
	/// The free end of a beam: a connected beam that ends freely in the connection and is not to be
	/// mixed with other members in one command (ConnectedBeamTools.ValidateBeamsAreDistinct).
	/// </summary>
	public class BeamFreeEnd : ConnectedBeam
	{
		/// <summary>
		/// A new beam of the model with the beam id <paramref name="id"/>, made by the operation the
		/// script context is running.
		/// </summary>
		public BeamFreeEnd(int id, IScriptExecutionContext context)
			: base(id, context)
		{
		}
	}
}
