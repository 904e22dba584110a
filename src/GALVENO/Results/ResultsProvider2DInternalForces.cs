/*
 * Adapts a general FEM results provider to 2D member internal forces by requesting member-force
 * values for one item and section at position zero, then unpacking the returned array.
 */
using CI.DataModel;
using CI.ResultsStorage;
using GALVENO.StructModel.Loading;

namespace GALVENO.Results {
	public class ResultsProvider2DInternalForces : IResultsProvider2DInternalForces {

		public ResultsProvider2DInternalForces(IFemResultsProvider resultsProvider) {
			ResultsProvider = resultsProvider;
		}

		public IFemResultsProvider ResultsProvider { get; private set; }

		public void GetResultsVal(IModelItem itemSel, FEMIdent sec, ref CombiDescription combiDescription, out Member2DInternalForces val) {
			double x = 0;
			float[] res = null;

			// The provider fills res, and because combiDescription is passed by ref it may also be
			// updated for the caller.
			ResultsProvider.GetResultValuesForItem(TypeResults.MemberForces, itemSel, sec, x, ref combiDescription, ref res);

			// Maps fixed array positions to the fields, so res must hold at least eight values.
			val = new Member2DInternalForces();
			val.M1 = res[0];
			val.M2 = res[1];
			val.N1 = res[2];
			val.N2 = res[3];
			val.V1 = res[4];
			val.V2 = res[5];
			val.M = res[6];
			val.V = res[7];
		}
	}
}
