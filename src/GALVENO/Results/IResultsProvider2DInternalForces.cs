using CI.DataModel;
using GALVENO.StructModel.Loading;

namespace GALVENO.Results
{
	/// <summary>
	/// Gives the internal forces of a 2D member.
	/// </summary>
	public interface IResultsProvider2DInternalForces
	{
		void GetResultsVal(IModelItem itemSel, FEMIdent sec, ref CombiDescription combiDescription, out Member2DInternalForces val);
	}
}
