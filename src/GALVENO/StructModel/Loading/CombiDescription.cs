using System.Collections.Generic;

namespace GALVENO.StructModel.Loading
{
	/// <summary>A combination as it is evaluated: the load cases with their factors.</summary>
	public class CombiDescription
	{
		public int Id { get; set; }

		public string Name { get; set; }

		/// <summary>The combination input the description was made from, if any.</summary>
		public ICombiInput CombinationInput { get; set; }

		/// <summary>The load cases of the combination with their factors.</summary>
		public IList<CombiCoefficient> CombiRule { get; } = new List<CombiCoefficient>();
	}
}
