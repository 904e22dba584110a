using CI.DataModel;
using GALVENO.StructModel.Structure;

namespace CI.ProjectData
{
	/// <summary>
	/// The design data of a member, kept in its own container: the member's type and its exposure
	/// classes (the design code's, e.g. IExpClassesEc2).
	/// </summary>
	public interface IMemberData : IModelItem
	{
		MemberType MemberType { get; }

		object ExposureClasses { get; }
	}
}
