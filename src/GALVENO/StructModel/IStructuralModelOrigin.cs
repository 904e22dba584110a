using GALVENO.Services.Common;

namespace GALVENO.StructModel
{
	/// <summary>
	/// Where a structural model came from (the program or file it was made from): it gives the
	/// generator that rebuilds, synchronizes and exports the model for that source.
	/// </summary>
	public interface IStructuralModelOrigin
	{
		/// <summary>The generator the origin is using.</summary>
		IStructModelGenerator Generator { get; }

		/// <summary>A new generator for the origin; null when the origin has none.</summary>
		IStructModelGenerator CreateGenerator();
	}
}
