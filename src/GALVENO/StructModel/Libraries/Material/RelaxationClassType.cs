namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Relaxation class of prestressing steel to EN.
	/// </summary>
	public enum RelaxationClassType
	{
		Class1,
		Class2,
		Class3,
	}
}
