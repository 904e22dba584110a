using PrideZa.ConDesignProposer.Common;

namespace PrideZa.ConnectionChecks.Service
{
	/// <summary>
	/// A member the added connection creates; Direction and Pitch are its angles in plan and in
	/// elevation.
	/// </summary>
	public interface IAddConnectionMember
	{
		ContinuityType ContinuityType { get; }

		double Direction { get; }

		double Pitch { get; }
	}
}
