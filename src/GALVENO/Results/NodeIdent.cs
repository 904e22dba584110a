namespace GALVENO.Results
{
	/// <summary>
	/// Section of nodal results: the node, at position 0.
	/// </summary>
	public class NodeIdent : IIdentSection
	{
		public int ElemId { get; set; }

		public int FemElemId { get; set; }

		public float FemElemPosX { get; set; }

		public int Id { get; set; }

		public int Index { get; set; }

		public double Position { get; set; }
	}
}
