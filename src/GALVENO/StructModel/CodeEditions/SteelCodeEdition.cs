namespace GALVENO.StructModel.CodeEditions
{
	/// <summary>
	/// An edition of a steel design code and the design method it is used with
	/// (allowable strength design or load and resistance factor design).
	/// </summary>
	public sealed class SteelCodeEdition
	{
		private readonly bool allowableStrengthDesign;

		public SteelCodeEdition(string name, bool allowableStrengthDesign)
		{
			Name = name;
			this.allowableStrengthDesign = allowableStrengthDesign;
		}

		/// <summary>
		/// Name of the edition.
		/// </summary>
		public string Name { get; }

		/// <summary>
		/// True for allowable strength design.
		/// </summary>
		public bool IsASD()
		{
			return allowableStrengthDesign;
		}

		/// <summary>
		/// True for load and resistance factor design.
		/// </summary>
		public bool IsLRFD()
		{
			return !allowableStrengthDesign;
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
