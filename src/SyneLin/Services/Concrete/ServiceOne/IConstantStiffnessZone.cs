using CI.Analysis;
using CI.Common;

namespace SyneLin.Services.Concrete.ServiceOne
{
	/// <summary>
	/// A part of a member, from Begin to End, over which the section stiffnesses, the creep coefficient
	/// and the shrinkage plane are taken as constant.
	/// </summary>
	public interface IConstantStiffnessZone
	{
		double Begin { get; }

		double End { get; }

		ISectStiffnesses Stiffnesses { get; }

		double? CreepCoefficient { get; }

		PlaneDeformation PlaneShrinkage { get; }
	}
}
