using System.Globalization;
using CI.Common.UnitConverters;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck
{
	/// <summary>
	/// A limit check met when the value equals the requirement within ToleranceForEquality.
	/// </summary>
	internal abstract class PrequalifiedConnectionLimitCheckEqual : PrequalifiedConnectionLimitCheck<double>
	{
		/// <summary>
		/// Largest difference of value and requirement still taken as equal.
		/// </summary>
		protected double ToleranceForEquality { get; set; } = 1e-6;

		public override bool CheckStatus => System.Math.Abs(ValueObject - RequirementObject) <= ToleranceForEquality;

		/// <summary>
		/// Unit the value and the requirement are shown in.
		/// </summary>
		protected abstract StraightConverter Unit { get; }

		protected string GetValueStringWithUnit() => WithUnit(ValueObject);

		protected string GetRequirementStringWithUnit() => WithUnit(RequirementObject);

		private string WithUnit(double value) => (Unit.Convert(value, typeof(string), null, CultureInfo.CurrentCulture) + " " + Unit.VerboseSymbol).Trim();
	}
}
