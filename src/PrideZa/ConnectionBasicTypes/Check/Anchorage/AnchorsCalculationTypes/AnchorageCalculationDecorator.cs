using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes
{
	/// <summary>
	/// One step of the anchorage calculation chain. It wraps the previous step and, when executable,
	/// adds its checks and the anchor result properties it shows after those of the steps before.
	/// </summary>
	public abstract class AnchorageCalculationDecorator : IAnchorageCalculation
	{
		protected const string UnityCheckTensionMax = nameof(BoltCheckResData.UnityCheckTensionMax);
		protected const string UnityCheckShearMax = nameof(BoltCheckResData.UnityCheckShearMax);
		protected const string InteractionTensionShear = nameof(BoltCheckResData.InteractionTensionShear);
		protected const string InteractionTensionShearSteel = nameof(BoltCheckResData.InteractionTensionShearSteel);

		private readonly IAnchorageCalculation anchorageCalculation;
		private readonly bool isExecutable;
		private string[] viewProperties = [];

		protected AnchorageCalculationDecorator(IAnchorageCalculation anchorageCalculation, bool isExecutable, IAnchorageCalculationHook hook)
		{
			this.anchorageCalculation = anchorageCalculation;
			this.isExecutable = isExecutable;
		}

		/// <summary>
		/// The checks this step runs on the anchor, each a call on a check interface.
		/// </summary>
		protected Expression[] Checks { get; private set; } = [];

		public IList<string> GetViewProperties()
		{
			IList<string> properties = anchorageCalculation.GetViewProperties();
			return isExecutable ? properties.Concat(viewProperties).ToList() : properties;
		}

		protected static Expression GetMethodInfo<T>(Expression<Action<T>> check) => check;

		protected void SetChecks(Expression[] checks) => Checks = checks;

		protected void SetViewProperties(params string[] properties) => viewProperties = properties;
	}
}
