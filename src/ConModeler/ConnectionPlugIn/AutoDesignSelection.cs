/*
 * Picks what auto-design works on: GetInstanceForAutoDesign looks up an operation's parameter
 * object by id, and GetStrategy chooses a strategy from that object's type.
 */
using System.Collections.Generic;
using CI.ApplicationSettings;
using CI.ApplicationSettings.PreDesign;
using SyneLin.Connections;
using SyneLin.Connections.CostEstimation;
using SyneLin.Connections.Design;
using SyneLin.Connections.Model;
using PrideZa.ConnectionChecks.Service.AutoDesign;

namespace ConModeler.ConnectionPlugIn
{
	public class AutoDesignSelection : IAutoDesignSelection
	{
		public object GetInstanceForAutoDesign(IConnectionModel connectionModel, int operationId)
		{
			((IDictionary<int, object>)connectionModel.Parameters).TryGetValue(operationId, out var instance);
			return instance;
		}

		public IAutoDesignStrategy GetStrategy(IAutoDesignSettings autoDesignSettings, IAutoDesignInput autoDesignInput, object operationForAutoDesign)
		{
			switch (operationForAutoDesign)
			{
				case IFinPlateParam _:
					return new FinPlateStrategy(autoDesignSettings, autoDesignInput);
				case ISpliceParam _:
					return new SpliceStrategy(autoDesignSettings, autoDesignInput);
			}

			// Any other type, or null, yields no strategy.
			return null; // not applicable
		}
	}
}
