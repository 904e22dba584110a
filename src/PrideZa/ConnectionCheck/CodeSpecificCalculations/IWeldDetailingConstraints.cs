using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck.Detailing;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations
{
	/// <summary>
	/// Design-code-specific detailing limits used when checking welds; each design code supplies
	/// its own implementation.
	/// </summary>
	public interface IWeldDetailingConstraints
	{

		double GetWeldMinLegSize(IWeldDetailingData weldDetailingData);

		double GetWeldMaxLegSize(IWeldDetailingData weldDetailingData);

		// Consider fillet welds minimal length and other code specific details
		double GetWeldMinLength(IWeldDetailingData weldDetailingData);

		/// <summary>
		/// Recommended minimum only, kept separate from the ductility-based minimum throat below.
		/// </summary>
		double GetFilletWeldRecommendedMinThroatSize(IWeldDetailingData weldDetailingData);

		/// <summary>
		/// Returns minimum throat size of a fillet weld for which it satisfies ductility assumption.
		/// (Dependent on used thickness of plates and function is-wb-used)
		/// </summary>
		/// <param name="weldCheckResData">Prepared weld check data</param>
		/// <returns>Required throat size</returns>
		double GetFilletWeldMinThroatSizeConsideringDuctility(IWeldable connectedPart, IWeldFormulasContext weldCheckResData);

		/// <summary>
		/// Depends only on the welded part, not on weld data.
		/// </summary>
		double GetMinimumPlateThicknessForWelds(IWeldable connectedPart);


	}

}
