namespace GALVENO.StructModel.Structure
{
	public enum MemberImportance
	{
		Normal,
		Big,
	}
}
