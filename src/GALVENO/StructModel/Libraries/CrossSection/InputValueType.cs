namespace GALVENO.StructModel.Libraries.CrossSection
{
	public enum InputValueType
	{
		Calculated,
		Constant,
	}
}
