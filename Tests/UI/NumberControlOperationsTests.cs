using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using LanguageExt;
using PrideZa.PropertyGrid.Common;
using PrideZa.PropertyGrid.Controls.Controls.ViewModels;
using PrideZa.PropertyGrid.DataAccess;
using PrideZa.PropertyGrid.Toolkit.Units;
using SyneLin.Common;
using Xunit;

namespace Tests.UI
{
    public class NumberControlOperationsTests
    {
        private static T InCulture<T>(CultureInfo culture, Func<T> action)
        {
            CultureInfo old = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = culture;
            try { return action(); }
            finally { Thread.CurrentThread.CurrentCulture = old; }
        }

        private static bool IsInvalid<T>(Either<T, ValidationResult> result) =>
            result.Match(Right: v => !v.IsValid, Left: _ => false);

        private static T ValueOf<T>(Either<T, ValidationResult> result) =>
            result.Match(Right: _ => throw new InvalidOperationException("invalid"), Left: v => v);

        // the number editor's double handler: G<DecimalDigits> (6 by default) text, "0.0" for zero,
        // and culture parsing with sign, exponent and thousands separators back
        [Fact]
        public void DoubleFormatsGeneralDigitsAndParsesCultureText()
        {
            var ops = NumberControl_TypeSpecificOperationsProvider.GetInstance<double>();
            var none = new PropertyParameters();
            var digits = new PropertyParameters();
            digits.Set(PresentationParameters.DecimalDigits, 3);

            InCulture(CultureInfo.InvariantCulture, () =>
            {
                Assert.Equal("1.23457E+06", ops.GetTextInternal(none, 1234567.0, TypeUnit.None));
                Assert.Equal("3.14", ops.GetTextInternal(digits, Math.PI, TypeUnit.None));
                Assert.Equal("0.0", ops.GetTextInternal(digits, 0.0, TypeUnit.None));
                Assert.Equal(-1500.0, ValueOf(ops.GetValue(none, " -1.5e3 ", TypeUnit.None)));
                Assert.Equal(1234.5, ValueOf(ops.GetValue(none, "1,234.5", TypeUnit.None)));
                Assert.True(IsInvalid(ops.GetValue(none, "abc", TypeUnit.None)));
                Assert.True(IsInvalid(ops.GetValue(none, "", TypeUnit.None)));
                return 0;
            });

            // the separator follows the current culture both ways
            InCulture(new CultureInfo("de-DE"), () =>
            {
                Assert.Equal("2,5", ops.GetTextInternal(none, 2.5, TypeUnit.None));
                Assert.Equal(2.5, ValueOf(ops.GetValue(none, "2,5", TypeUnit.None)));
                return 0;
            });
        }

        // zero is written with the culture's decimal separator, so its text reads back where the
        // dot is neither the decimal nor the group separator
        [Fact]
        public void DoubleZeroTextReadsBackInTheCurrentCulture()
        {
            var ops = NumberControl_TypeSpecificOperationsProvider.GetInstance<double>();
            var none = new PropertyParameters();
            var culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            culture.NumberFormat.NumberDecimalSeparator = ",";
            culture.NumberFormat.NumberGroupSeparator = " ";

            InCulture(culture, () =>
            {
                string text = ops.GetTextInternal(none, 0.0, TypeUnit.None);
                Assert.Equal("0,0", text);
                Assert.Equal(0.0, ValueOf(ops.GetValue(none, text, TypeUnit.None)));
                return 0;
            });
        }

        // the implicit converter wins over the explicit one; the explicit one runs only when the
        // unit (set, else the default unit) is not None; a null from a converter is an invalid value
        [Fact]
        public void DoubleConvertersTakePrecedenceByUnit()
        {
            var ops = NumberControl_TypeSpecificOperationsProvider.GetInstance<double>();
            var units = new List<TypeUnit>();
            var explicitOnly = new PropertyParameters();
            explicitOnly.Set(UnitParameters.ExplicitUnitConvert, (u, v) => { units.Add(u); return "E" + v; });
            explicitOnly.Set(UnitParameters.ExplicitUnitConvertBack, (u, s) => s == "bad" ? (double?)null : 7.0);

            InCulture(CultureInfo.InvariantCulture, () =>
            {
                // no unit set: the default unit decides
                Assert.Equal("E2", ops.GetTextInternal(explicitOnly, 2.0, TypeUnit.Length));
                Assert.Equal(TypeUnit.Length, Assert.Single(units));
                Assert.Equal("2", ops.GetTextInternal(explicitOnly, 2.0, TypeUnit.None));
                Assert.Equal(7.0, ValueOf(ops.GetValue(explicitOnly, "x", TypeUnit.Length)));
                Assert.True(IsInvalid(ops.GetValue(explicitOnly, "bad", TypeUnit.Length)));
                // without a unit the text is parsed plainly
                Assert.Equal(3.0, ValueOf(ops.GetValue(explicitOnly, "3", TypeUnit.None)));

                // a set unit of None switches the explicit converter off even with a default unit
                explicitOnly.Set(UnitParameters.Unit, TypeUnit.None);
                Assert.Equal("2", ops.GetTextInternal(explicitOnly, 2.0, TypeUnit.Length));

                var both = new PropertyParameters();
                both.Set(UnitParameters.Unit, TypeUnit.Length);
                both.Set(UnitParameters.UnitConvert, v => "I" + v);
                both.Set(UnitParameters.UnitConvertBack, s => s == "bad" ? (double?)null : 9.0);
                both.Set(UnitParameters.ExplicitUnitConvert, (u, v) => "E" + v);
                both.Set(UnitParameters.ExplicitUnitConvertBack, (u, s) => 7.0);
                Assert.Equal("I0", ops.GetTextInternal(both, 0.0, TypeUnit.Length));
                Assert.Equal(9.0, ValueOf(ops.GetValue(both, "x", TypeUnit.Length)));
                Assert.True(IsInvalid(ops.GetValue(both, "bad", TypeUnit.Length)));
                return 0;
            });
        }

        // the int handler takes whole numbers only (no decimal point, no overflow) and ignores
        // units; only int and double are registered
        [Fact]
        public void IntegerTakesWholeNumbersOnlyAndOtherTypesAreNotRegistered()
        {
            var ops = NumberControl_TypeSpecificOperationsProvider.GetInstance<int>();
            var withConverter = new PropertyParameters();
            withConverter.Set(UnitParameters.UnitConvert, v => "I" + v);

            InCulture(CultureInfo.InvariantCulture, () =>
            {
                Assert.Equal("-42", ops.GetTextInternal(withConverter, -42, TypeUnit.Length));
                Assert.Equal(1234, ValueOf(ops.GetValue(withConverter, " 1,234 ", TypeUnit.Length)));
                Assert.True(IsInvalid(ops.GetValue(withConverter, "1.5", TypeUnit.None)));
                Assert.True(IsInvalid(ops.GetValue(withConverter, "3000000000", TypeUnit.None)));
                Assert.True(IsInvalid(ops.GetValue(withConverter, null, TypeUnit.None)));
                return 0;
            });

            Assert.Throws<KeyNotFoundException>(() => NumberControl_TypeSpecificOperationsProvider.GetInstance<long>());
        }
    }
}
