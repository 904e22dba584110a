namespace GALVENO.Results
{
	/// <summary>
	/// Identifies the section whose values are read: model element, finite element and the relative
	/// position on it.
	/// </summary>
	public interface IIdentSection
	{
		int ElemId { get; set; }

		int FemElemId { get; set; }

		float FemElemPosX { get; set; }

		int Id { get; set; }

		int Index { get; set; }

		double Position { get; set; }
	}
}
