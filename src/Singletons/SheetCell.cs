using System;
using System.Globalization;

namespace Singletons
{
    /// <summary>
    /// A cell of a sheet holding a text or a number: <see cref="Value"/> is what the cell holds,
    /// <see cref="Text"/> and <see cref="NumberValue"/> write it as a text or as a number.
    /// </summary>
    public class SheetCell
    {
        /// <summary>What the cell holds: a text, a number or null when empty.</summary>
        public object Value { get; set; }

        /// <summary>The cell as text; setting it stores a text.</summary>
        public string Text
        {
            get => Value is IFormattable formattable ? formattable.ToString(null, CultureInfo.CurrentCulture) : Value?.ToString();
            set => Value = value;
        }

        /// <summary>The cell as a number (NaN when it holds none); setting it stores a number.</summary>
        public double NumberValue
        {
            get
            {
                if (Value is double d)
                {
                    return d;
                }

                return Value is IConvertible convertible && double.TryParse(convertible.ToString(CultureInfo.CurrentCulture), NumberStyles.Float, CultureInfo.CurrentCulture, out double parsed) ? parsed : double.NaN;
            }

            set => Value = value;
        }
    }
}
