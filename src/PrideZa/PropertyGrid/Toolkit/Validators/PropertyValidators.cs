using System;
using System.Globalization;
using PrideZa.PropertyGrid.Builder;

namespace PrideZa.PropertyGrid.Toolkit.Validators
{
	/// <summary>
	/// Checks of numeric property values, added to properties of the grid; the messages get the
	/// shown name of the property (and the bound where asked).
	/// </summary>
	public static class PropertyValidators
	{
		/// <summary>The value must be above 0.</summary>
		public static PropertyBuilder<T, double> ShouldBePositive<T>(this PropertyBuilder<T, double> builder)
		{
			builder.AddValidation(
				x => (double)builder.GetValue(x) > 0.0,
				x => string.Format(CultureInfo.CurrentCulture, "{0} > 0", DisplayName(builder)));
			return builder;
		}

		/// <summary>The value must be above the bound worked out from the object (or not below it, with shouldNotBeEqual false).</summary>
		public static PropertyBuilder<T, double> ShouldBeHigherThan<T>(this PropertyBuilder<T, double> builder, Func<T, double> bound, Func<string, string> message, bool shouldNotBeEqual = true)
		{
			return builder.ShouldBeHigherThan(bound, (name, _) => message(name), shouldNotBeEqual);
		}

		/// <summary>The value must be above the bound worked out from the object; the message gets the name and the bound.</summary>
		public static PropertyBuilder<T, double> ShouldBeHigherThan<T>(this PropertyBuilder<T, double> builder, Func<T, double> bound, Func<string, double, string> message, bool shouldNotBeEqual = true)
		{
			builder.AddValidation(
				x =>
				{
					double value = (double)builder.GetValue(x);
					double limit = bound(x);
					return shouldNotBeEqual ? value > limit : value >= limit;
				},
				x => message(DisplayName(builder), bound(x)));
			return builder;
		}

		/// <summary>The value must be below the bound worked out from the object (or not above it, with shouldNotBeEqual false).</summary>
		public static PropertyBuilder<T, double> ShouldBeLowerThan<T>(this PropertyBuilder<T, double> builder, Func<T, double> bound, Func<string, string> message, bool shouldNotBeEqual = true)
		{
			return builder.ShouldBeLowerThan(bound, (name, _) => message(name), shouldNotBeEqual);
		}

		/// <summary>The value must be below the bound worked out from the object; the message gets the name and the bound.</summary>
		public static PropertyBuilder<T, double> ShouldBeLowerThan<T>(this PropertyBuilder<T, double> builder, Func<T, double> bound, Func<string, double, string> message, bool shouldNotBeEqual = true)
		{
			builder.AddValidation(
				x =>
				{
					double value = (double)builder.GetValue(x);
					double limit = bound(x);
					return shouldNotBeEqual ? value < limit : value <= limit;
				},
				x => message(DisplayName(builder), bound(x)));
			return builder;
		}

		private static string DisplayName<T>(PropertyBuilder<T> builder)
		{
			return builder.Name?.Invoke() ?? builder.Path;
		}
	}
}
