using GALVENO.StructModel.Structure;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>
	/// A slice (cut) where a member is checked: its member and its position along the structure
	/// and along that member.
	/// </summary>
	public interface ISlicePosition
	{
		IMember1D Member { get; }

		double PositionAbsolute { get; }

		double MemberPositionAbsolute { get; }
	}
}
