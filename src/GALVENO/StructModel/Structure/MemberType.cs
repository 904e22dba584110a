namespace GALVENO.StructModel.Structure
{
	public enum MemberType
	{
		Beam,
		Column,
		Footing,
		Other,
		Pile,
		Slab,
		TwoWaySlab,
		Wall,
	}
}
