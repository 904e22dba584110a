namespace GALVENO.StructModel.Libraries.Material.SIA
{
	/// <summary>
	/// Relaxation class of prestressing steel to SIA.
	/// </summary>
	public enum RelaxationClassTypeSIA
	{
		Class3,
		TypeFP,
		TypeGP,
	}
}
