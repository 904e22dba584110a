namespace SyneLin.OpenModel.Result
{
	/// <summary>
	/// What a meshed plate of the results stands for.
	/// </summary>
	public enum StructuralPlateType
	{
		ePlate,
		eWeld,
	}
}
