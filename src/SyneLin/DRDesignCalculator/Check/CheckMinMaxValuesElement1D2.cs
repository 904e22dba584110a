/*
 * Links stored check values to the reinforcements and tendons of a bound 2D design model, and
 * supplies those model collections to the min/max matching helpers. The Get methods read the
 * drdResult field that BindModel sets.
 */
using CI.DataModel;
using CI.Geometry2D;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.Check
{
	partial class CheckMinMaxValuesElement1D2
	{
		public void BindModel(DRDResult drdResult = null)
		{
			// A null argument leaves any previously bound result and links unchanged.
			if (drdResult == null)
			{
				return;
			}
			else
			{
				this.drdResult = drdResult;
				IDRModel2D model = drdResult.GetModel() as IDRModel2D;
				// If the model is not 2D, the result is still stored but no values are linked.
				if (model != null)
				{
					IDictionary<int, IReinforcement2D> reinforcementCache = new Dictionary<int, IReinforcement2D>();
					IDictionary<int, ITendon2D> tendonCache = new Dictionary<int, ITendon2D>();
					// Flattens three dictionary levels plus each innermost collection, so every
					// stored check value is visited.
					foreach (var value in elementValues.Values.SelectMany(x => x.Values.SelectMany(y => y.Values)).SelectMany(x => x))
					{
						IReinforcement2D reinforcement;
						if (!reinforcementCache.TryGetValue(value.ReinforcementId, out reinforcement))
						{
							reinforcement = model.GetReinforcements().FirstOrDefault(x => x.Id == value.ReinforcementId);

							// Only found items are cached, so a missing id is searched again for
							// every value carrying it, and SetReinforcement is not called for it.
							if (reinforcement != null)
							{
								reinforcementCache.Add(value.ReinforcementId, reinforcement);
							}
						}

						if (reinforcement != null)
						{
							value.SetReinforcement(reinforcement);
						}

						ITendon2D tendon;
						if (!tendonCache.TryGetValue(value.TendonId, out tendon))
						{
							tendon = model.GetTendons().FirstOrDefault(x => x.Id == value.TendonId);

							if (tendon != null)
							{
								tendonCache.Add(value.TendonId, tendon);
							}
						}

						if (tendon != null)
						{
							value.SetTendon(tendon);
						}
					}
				}
			}
		}

		private bool HasMatchingReinforcement(CheckValue1D2 checkValue)
		{
			return CheckElementMinMax(checkValue, GetReinforcements());
		}

		private bool HasMatchingTendon(CheckValue1D2 checkValue)
		{
			return EvaluateMinMax(checkValue, GetTendons());
		}

		private IEnumerable<IReinforcement2D> GetReinforcements()
		{
			var model = drdResult.GetModel() as IDRModel2D;

			if (model != null)
			{
				return model.GetReinforcements().ToList();
			}

			// Callers get null rather than an empty list when the model is not 2D.
			return null;
		}
		private IEnumerable<ITendon2D> GetTendons()
		{
			var model = drdResult.GetModel() as IDRModel2D;

			if (model != null)
			{
				return model.GetTendons().ToList();
			}

			return null;
		}
	}
}
