namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// One item of a result class: a load case or a combination with its coefficient.
	/// </summary>
	public interface ISelectionItemForResults
	{
		/// <summary>
		/// The load case or the combination.
		/// </summary>
		object LoadItem { get; }

		/// <summary>
		/// Coefficient the results of <see cref="LoadItem"/> are taken with.
		/// </summary>
		double Coeff { get; }
	}
}
