namespace GALVENO.StructModel.Detailing.Parameters
{
	/// <summary>
	/// Kind of value a detailing parameter holds.
	/// </summary>
	public enum ParameterType
	{
		Bool,
		Int,
		Float,
		String,
		Expression,
	}
}
