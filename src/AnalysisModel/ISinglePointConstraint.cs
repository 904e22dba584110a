namespace AnalysisModel
{
	/// <summary>
	/// A single point constraint (support) of one node: for each of the six degrees of freedom
	/// (0-2 displacements, 3-5 rotations) 1 when fixed, 0 when free.
	/// </summary>
	public interface ISinglePointConstraint
	{
		int Id { get; set; }

		int Index { get; set; }

		int NodeId { get; set; }

		int IdNode { get; set; }

		int LoadCaseId { get; set; }

		SupportType SupportType { get; set; }

		/// <summary>Constraint of the z displacement.</summary>
		int Fz { get; }

		int GetComponent(int dof);
	}
}
