namespace GALVENO.Results
{
	/// <summary>
	/// Reaction results of one node for one load case, as drawn in 3D.
	/// </summary>
	public struct NodeReactionData
	{
	}
}
