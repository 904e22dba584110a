using System;
using System.Globalization;

namespace SyneLin.Common.Parameters
{
	/// <summary>A parameter of a connection: its user identifier, its kind and its current value.</summary>
	public class ParameterData
	{
		public string Identifier { get; set; }

		/// <summary>Kind of the parameter, such as "Expression" or "Css".</summary>
		public string ParameterType { get; set; }

		public object Value { get; set; }

		/// <summary>The value as text, numbers written with the invariant culture; empty for no value.</summary>
		public string ValueToString() => Convert.ToString(Value, CultureInfo.InvariantCulture);

		/// <summary>Copies the data of <paramref name="from"/> onto <paramref name="to"/>.</summary>
		public static void Copy(ParameterData from, ParameterData to)
		{
			to.Identifier = from.Identifier;
			to.ParameterType = from.ParameterType;
			to.Value = from.Value;
		}
	}
}
