/*
 * Builds the analysis object for one steel and concrete pair and caches it, so repeated calls with
 * the same inputs return the same instance. When stiffness computation is enabled, it fills in
 * values from the factor, bar diameter, length, bar area and the two material diagrams. Otherwise
 * those values are set to NaN or a small constant. TryGetBarData reads start and end values and
 * flags for a 2D bar through modelSetup.
 */
using Singletons;
using AnalysisModel;
using MaterialDiagram = SyneLin.DRDesign.MaterialDiagram;
using CI;
using SyneLin.DRDesign;
using PrideZa.Diagnostics;
using PrideZa.Spreadsheets.Abstractions;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD
	{
        private IPBush20 CreateAnalysisModel(IMaterialDiagramReinfSteel steel, IMaterialDiagramConcrete concrete, double factor, bool symmetric, double diameter, double length, double coordinate, out AnalysisKey key)
		{
			// The key is built before the cache lookup, so the out parameter is set even on a
			// cache hit. It holds the factor before the tolerance adjustment below.
			key = new AnalysisKey(concrete, steel, diameter, coordinate, factor, symmetric, length, InstanceHolder0226.Invoke(steel));
			IPBush20 result = null;
			// On a hit, result is filled by the lookup and all the setup below is skipped.
			if (!InstanceHolder1429.Invoke(bushCache, key, ref result))
			{
				factor = SingletonHolder0457.Call(Tolerance, factor);
				double bondValue = InstanceHolder12215.Invoke(concrete, InstanceHolder03711.Invoke(steel) as DRMaterialReinforcement, diameter, coordinate, steel);
				double diagramValue = InstanceHolder09811.Invoke(steel, diameter, bondValue, concrete as MaterialDiagram, coordinate);
				result = InstanceHolder782.Call();
				SingletonHolder0335.Invoke(result, OpenTag.Invoke(steel, SectionHeightProvider.Invoke(modelSetup), diameter, bondValue, concrete));
				// Read after the setter above, so ratio depends on the value just assigned to
				// result.
				double ratio = Sentinel021.Invoke(result) / SectionHeightProvider.Invoke(modelSetup);
				SharedHolder075.Invoke(result, double.PositiveInfinity);
				if (computeStiffness)
				{
					InstanceHolder0124.Invoke(result, factor * diameter * diagramValue * SingletonHolder1245.Invoke(concrete, SingletonHolder1122.Invoke(modelSetup), diameter) * length);
					// Bar area is πd²/4. For example, d = 0.02 gives 0.0004 × π / 4 ≈ 3.14e-4,
					// which is then scaled by the factor, the steel value and the length.
					BlankStub.Invoke(result, factor * SingletonHolder0108.Invoke(steel) * diameter * diameter * 3.1415926535897931d / 4.0 * length);
					InstanceHolder183.Invoke(result, InstanceHolder785.Invoke(modelSetup) * InstanceHolder0049.Invoke(result) / Sentinel021.Invoke(result));
					InstanceHolder1356.Invoke(result, 0.0);
					StaticHolder59.Invoke(result, 0.0);
					if (symmetric)
					{
						InstanceHolder1356.Invoke(result, 0.0 - InstanceHolder0049.Invoke(result));
						StaticHolder59.Invoke(result, Holder128.Invoke(result));
					}
					InstanceHolder0948.Invoke(result, InstanceHolder0226.Invoke(steel) && NarrowBeacon.Invoke(modelSetup));
					// Replaces the earlier BlankStub value with (a − b·ratio)/(c − b)·c, where a,
					// b and c are read back from result.
					BlankStub.Invoke(result, (InstanceHolder0049.Invoke(result) - InstanceHolder0394.Invoke(result) * ratio) / (Holder128.Invoke(result) - InstanceHolder0394.Invoke(result)) * Holder128.Invoke(result));
					if (symmetric)
					{
						// Repeats the negation using the value read after the rescaling.
						InstanceHolder1356.Invoke(result, 0.0 - InstanceHolder0049.Invoke(result));
					}
				}
				else
				{
					// Without stiffness, the values are placeholders: 1E-05, NaN and false.
					InstanceHolder0124.Invoke(result, 1E-05);
					BlankStub.Invoke(result, double.NaN);
					InstanceHolder183.Invoke(result, double.NaN);
					InstanceHolder1356.Invoke(result, double.NaN);
					StaticHolder59.Invoke(result, double.NaN);
					InstanceHolder0948.Invoke(result, false);
				}
				SelfHolder035.Invoke(result, false);
				Sentinel1262.Invoke(result, 0.0);
				InstanceHolder124.Invoke(result, double.NaN);
				UltimateLimitSetter.Invoke(result, double.NaN);
				Holder32.Invoke(result, 0.0);
				// Stored under the key so later calls with equal inputs reuse this instance.
				InstanceHolder1237.Invoke(bushCache, key, result);
			}
			return result;
		}
		private bool TryGetBarData(IReinforcement2D reinforcement, out double startValue, out double endValue, out bool startFlag, out bool endFlag)
		{
			// The outputs default to zero and false, which is what stirrups and non-matching
			// inputs return.
			startValue = 0.0;
			endValue = 0.0;
			startFlag = false;
			endFlag = false;
			if (reinforcement is IBar2D)
			{
				IBar2D bar2D = reinforcement as IBar2D;
				startValue = SelfHolder015.Invoke(modelSetup, Sentinel382.Invoke(bar2D));
				endValue = SelfHolder015.Invoke(modelSetup, SharedHolder047.Invoke(bar2D));
				startFlag = SingletonHolder0504.Invoke(modelSetup, Sentinel382.Invoke(bar2D));
				endFlag = SingletonHolder0504.Invoke(modelSetup, SharedHolder047.Invoke(bar2D));
				return true;
			}
			// Stirrups count as valid but carry no end data.
			if (reinforcement is Stirrup2D)
			{
				return true;
			}
			return false;
		}
	}
}
