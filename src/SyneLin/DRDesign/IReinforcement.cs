namespace SyneLin.DRDesign
{
	/// <summary>A reinforcement (bar set) of a design model member, as the result evaluation sees it.</summary>
	public interface IReinforcement
	{
		int ID { get; }

		/// <summary>Index of the reinforcement in its model; keys the min-max results of the bar.</summary>
		int Index { get; }
	}
}
