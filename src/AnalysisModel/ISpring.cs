namespace AnalysisModel
{
	/// <summary>A spring element of the finite element model between a node and the ground or another node.</summary>
	public interface ISpring : IAnalysisElemBase
	{
		int Node { get; set; }

		int Node0 { get; set; }

		int EndNodeID { get; set; }

		double Stiffness { get; set; }
	}
}
