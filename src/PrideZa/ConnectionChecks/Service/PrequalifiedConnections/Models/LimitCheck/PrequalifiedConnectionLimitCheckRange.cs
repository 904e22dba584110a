using System.Globalization;
using CI.Common.UnitConverters;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck
{
	/// <summary>
	/// A limit check met when the value (its least and greatest) lies within the required range
	/// (least, greatest).
	/// </summary>
	internal abstract class PrequalifiedConnectionLimitCheckRange : PrequalifiedConnectionLimitCheck<(double, double)>
	{
		public override bool CheckStatus => ValueObject.Item1 >= RequirementObject.Item1 && ValueObject.Item2 <= RequirementObject.Item2;

		/// <summary>
		/// Unit the value and the requirement are shown in.
		/// </summary>
		protected abstract StraightConverter Unit { get; }

		protected string GetValueStringWithUnit() => ValueObject.Item1 == ValueObject.Item2 ? WithUnit(ValueObject.Item1) : WithUnit(ValueObject.Item1) + " - " + WithUnit(ValueObject.Item2);

		/// <summary>
		/// The least value allowed: the value shall be greater than it.
		/// </summary>
		protected string GetGreaterRequirementStringWithUnit() => WithUnit(RequirementObject.Item1);

		/// <summary>
		/// The greatest value allowed: the value shall be lesser than it.
		/// </summary>
		protected string GetLesserRequirementStringWithUnit() => WithUnit(RequirementObject.Item2);

		private string WithUnit(double value) => (Unit.Convert(value, typeof(string), null, CultureInfo.CurrentCulture) + " " + Unit.VerboseSymbol).Trim();
	}
}
