using CI.DataModel;
using GALVENO.StructModel.Loading;

namespace GALVENO.Results
{
	/// <summary>
	/// Gives finite element results of a model item for a combination.
	/// </summary>
	public interface IFemResultsProvider
	{
		/// <summary>Fills res with the values of the given kind at position x of the section.</summary>
		void GetResultValuesForItem(TypeResults typeResults, IModelItem item, FEMIdent sec, double x, ref CombiDescription combiDescription, ref float[] res);
	}
}
