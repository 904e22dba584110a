using System.Collections.Generic;
using CI.Units;

namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Holds the selected display unit of each quantity; the unit converters read it.
	/// </summary>
	public sealed class UnitDataControler
	{
		private class UnitsDataItem : IUnitsDataItem
		{
			public UnitsDataItem(UnitsEnum quantity, UnitItem unit)
			{
				Quantity = quantity;
				SelectedUnit = unit;
			}

			public UnitsEnum Quantity { get; }

			public UnitItem SelectedUnit { get; set; }
		}

		private readonly Dictionary<UnitsEnum, IUnitsDataItem> items = new Dictionary<UnitsEnum, IUnitsDataItem>();

		public static UnitDataControler Instance { get; } = new UnitDataControler();

		private UnitDataControler()
		{
			Set(UnitsEnum.Dimensionless, new UnitItem("-", 1.0, 2));
			Set(UnitsEnum.Length, new UnitItem("mm", 1e3, 1));
			Set(UnitsEnum.LengthSectionMm, new UnitItem("mm", 1e3, 1));
			Set(UnitsEnum.Millimeter, new UnitItem("mm", 1e3, 0));
			Set(UnitsEnum.Force, new UnitItem("kN", 1e-3, 1));
			Set(UnitsEnum.ForcePerLength, new UnitItem("kN/m", 1e-3, 1));
			Set(UnitsEnum.Moment, new UnitItem("kNm", 1e-3, 1));
			Set(UnitsEnum.Stress, new UnitItem("MPa", 1e-6, 1));
			Set(UnitsEnum.Angle, new UnitItem("°", 180.0 / System.Math.PI, 1));
			Set(UnitsEnum.Temperature, new UnitItem("°C", 1.0, 0));
			Set(UnitsEnum.CheckValue, new UnitItem("%", 100.0, 1));
			Set(UnitsEnum.MomentMass, new UnitItem("kg", 1.0, 1));
			Set(UnitsEnum.Density, new UnitItem("kg/m³", 1.0, 0));
			Set(UnitsEnum.HeatTransferCoefficient, new UnitItem("W/(m²K)", 1.0, 1));
			Set(UnitsEnum.SpecificHeat, new UnitItem("J/(kgK)", 1.0, 0));
			Set(UnitsEnum.ThermalConductivity, new UnitItem("W/(mK)", 1.0, 2));
			Set(UnitsEnum.GeometryLength, new UnitItem("mm", 1e3, 0));
			Set(UnitsEnum.AxialStiffness, new UnitItem("MN/m", 1e-6, 1));
			Set(UnitsEnum.RotationalStiffness, new UnitItem("MNm/rad", 1e-6, 1));
			Set(UnitsEnum.Rotation, new UnitItem("mrad", 1e3, 1));
			Set(UnitsEnum.SectionModulus, new UnitItem("mm³", 1e9, 0));
			Set(UnitsEnum.SecondMomentOfArea, new UnitItem("mm⁴", 1e12, 0));
			Set(UnitsEnum.ShortTime, new UnitItem("s", 1.0, 1));
			Set(UnitsEnum.UnitWeight, new UnitItem("kg/m", 1.0, 1));
			Set(UnitsEnum.Area, new UnitItem("mm²", 1e6, 0));
		}

		private void Set(UnitsEnum quantity, UnitItem unit) => items[quantity] = new UnitsDataItem(quantity, unit);

		/// <summary>The units of a quantity.</summary>
		public IUnitsDataItem UnitDataObject(UnitsEnum quantity) => items[quantity];

		/// <summary>The number format of the quantity's selected unit ("F" and its decimals).</summary>
		public string FormatExpresion(UnitsEnum quantity) => "F" + items[quantity].SelectedUnit.Decimals;

		/// <summary>An SI value in the quantity's selected unit.</summary>
		public double Convert(UnitsEnum quantity, double value) => items[quantity].SelectedUnit.Convert(value);
	}
}
