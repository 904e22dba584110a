using System.Globalization;
using CI.Common.UnitConverters;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck
{
	/// <summary>
	/// A limit check met when the value is at most the requirement.
	/// </summary>
	internal abstract class PrequalifiedConnectionLimitCheckMax : PrequalifiedConnectionLimitCheck<double>
	{
		public override bool CheckStatus => ValueObject <= RequirementObject;

		/// <summary>
		/// Unit the value and the requirement are shown in.
		/// </summary>
		protected abstract StraightConverter Unit { get; }

		protected string GetValueStringWithUnit() => WithUnit(ValueObject);

		protected string GetRequirementStringWithUnit() => WithUnit(RequirementObject);

		private string WithUnit(double value) => (Unit.Convert(value, typeof(string), null, CultureInfo.CurrentCulture) + " " + Unit.VerboseSymbol).Trim();
	}
}
