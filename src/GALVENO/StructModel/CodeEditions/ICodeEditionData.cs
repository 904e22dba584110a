namespace GALVENO.StructModel.CodeEditions
{
	/// <summary>
	/// The editions of the design codes a project is checked to.
	/// </summary>
	public interface ICodeEditionData
	{
		/// <summary>
		/// Edition of the steel design code.
		/// </summary>
		SteelCodeEdition SteelEdition { get; }

		/// <summary>
		/// Edition of the concrete design code.
		/// </summary>
		ConcreteCodeEdition ConcreteEdition { get; }
	}
}
