using System;
using System.Globalization;
using SyneLin.Common;

namespace PrideZa.PropertyGrid.Toolkit.Units
{
	/// <summary>
	/// The unit a kind of quantity is shown in: its symbol and Koef, the stored (SI) value of one
	/// shown unit, so a stored value divided by Koef is the shown number.
	/// </summary>
	public class UnitData
	{
		private static readonly UnitsProvider Provider = new UnitsProvider();

		public TypeUnit Type { get; set; }

		public double Koef => 1.0 / Convert.ToDouble(Unit.Converter.Convert(1.0, typeof(double), null, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);

		public string ShortCut => Unit.ShortCut;

		private IUnitData Unit => Provider.Units.TryGetValue(Type, out IUnitData unit) ? unit : Provider.Units[TypeUnit.None];
	}
}
