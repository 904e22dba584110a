namespace GALVENO.StructModel.Structure
{
	/// <summary>A pattern of reinforcement along a member, from its start to its end position.</summary>
	public interface IRebarPatternBase
	{
		double Start { get; set; }

		double End { get; set; }

		/// <summary>True when Start and End are relative to the member length.</summary>
		bool IsRelative { get; set; }
	}
}
