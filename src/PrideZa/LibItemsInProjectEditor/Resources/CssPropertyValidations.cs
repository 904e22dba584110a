using System;
using System.Globalization;
using PrideZa.PropertyGrid.Builder;
using PrideZa.PropertyGrid.Toolkit.Units;

namespace PrideZa.LibItemsInProjectEditor.Resources
{
	/// <summary>
	/// Checks of the dimensions of cross-section shapes, added to their property grid fields.
	/// </summary>
	internal static class CssPropertyValidations
	{
		/// <summary>The value must be at least the minimum, in the model's own value scale (0.001 by default).</summary>
		public static PropertyBuilder<T, double> WithCssMinValueValidation<T>(this PropertyBuilder<T, double> builder, double minValue = 0.001)
		{
			builder.AddValidation(
				x => (double)builder.GetValue(x) >= minValue,
				x => string.Format(CultureInfo.CurrentCulture, "{0} >= {1}", builder.Name?.Invoke() ?? builder.Path, minValue));
			return builder;
		}

		/// <summary>The value must exceed the limit worked out from the other values of the shape.</summary>
		public static PropertyBuilder<T, double> CssShouldBeGreaterThan<T>(this PropertyBuilder<T, double> builder, Func<T, double> limit, bool isError = true)
		{
			builder.AddValidation(
				x => (double)builder.GetValue(x) > limit(x),
				x => string.Format(CultureInfo.CurrentCulture, "{0} > {1}", builder.Name?.Invoke() ?? builder.Path, limit(x)),
				isError);
			return builder;
		}

		/// <summary>The value must exceed the limit; the message gives the limit in the unit.</summary>
		public static PropertyBuilder<T, double> CssShouldBeGreaterThan<T>(this PropertyBuilder<T, double> builder, Func<T, double> limit, bool isError, UnitData unit)
		{
			builder.AddValidation(
				x => (double)builder.GetValue(x) > limit(x),
				x => string.Format(CultureInfo.CurrentCulture, "{0} > {1} {2}", builder.Name?.Invoke() ?? builder.Path, limit(x) / unit.Koef, unit.ShortCut),
				isError);
			return builder;
		}

		/// <summary>The value must be below the limit; the message gives the limit in the unit.</summary>
		public static PropertyBuilder<T, double> CssShouldBeLessThan<T>(this PropertyBuilder<T, double> builder, Func<T, double> limit, bool isError, UnitData unit)
		{
			builder.AddValidation(
				x => (double)builder.GetValue(x) < limit(x),
				x => string.Format(CultureInfo.CurrentCulture, "{0} < {1} {2}", builder.Name?.Invoke() ?? builder.Path, limit(x) / unit.Koef, unit.ShortCut),
				isError);
			return builder;
		}

		/// <summary>A dimension of a steel shape must be positive.</summary>
		public static PropertyBuilder<T, double> WithTestCssSteelDimensions<T>(this PropertyBuilder<T, double> builder)
		{
			builder.AddValidation(
				x => (double)builder.GetValue(x) > 0.0,
				x => string.Format(CultureInfo.CurrentCulture, "{0} > 0", builder.Name?.Invoke() ?? builder.Path));
			return builder;
		}
	}
}
