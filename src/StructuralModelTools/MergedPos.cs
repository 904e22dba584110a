namespace StructuralModelTools
{
	/// <summary>
	/// One entry of the merged list of result positions on a member: the position and the indices
	/// of the total and primary results taken at it (-1 for none).
	/// </summary>
	public class MergedPos
	{
		public double Position { get; set; }

		public int TotalIndex { get; set; }

		public int PrimaryIndex { get; set; }

		public bool Fake { get; set; }
	}
}
