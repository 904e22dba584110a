using System.Collections.Generic;

namespace CI.Connections.Data.Detailing
{
	/// <summary>
	/// One detailing check that is not satisfied: its rule, weight, the limit value of the rule,
	/// the element it concerns and the values its message quotes.
	/// </summary>
	public interface IDetailingCheck
	{
		DetailingCheckType DetailingCheckType { get; }

		DetailingCheckCategory DetailingCheckCategory { get; }

		double ConstraintValue { get; }

		int TargetElementId { get; }

		string TargetElementName { get; }

		/// <summary>
		/// Values the message of the check quotes besides the limit (e.g. a distance, a diameter and their ratio).
		/// </summary>
		IList<double> MessageParams { get; }
	}
}
