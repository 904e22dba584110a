using System;
using PrideZa.CssData.Shapes;
using SyneLin.WsLibCssService;

namespace PrideZa.CssData.Conversion
{
	/// <summary>
	/// Contains extensions for <see cref="SyneLin.WsLibCssService.MaterialType"/>.
	/// </summary>
	public static class MaterialTypeExtension
	{
		/// <summary>
		/// Converts material type to material slot type.
		/// </summary>
		public static MaterialSlotType ToMaterialSlotType(this MaterialType materialSlotType)
		{
			// Inverse of MaterialSlotTypeExtension.ToMaterialType, so a round trip returns the
			// same value for these four kinds.
			switch (materialSlotType)
			{
				case MaterialType.Steel:
					return MaterialSlotType.Steel;
				case MaterialType.Concrete:
					return MaterialSlotType.Concrete;
				case MaterialType.Weld:
					return MaterialSlotType.Weld;
				case MaterialType.Timber:
					return MaterialSlotType.Timber;
				default:
					// Any other value, including an undefined cast integer, throws.
					throw new NotSupportedException($"Material type {materialSlotType} is not supported.");
			}
		}
	}
}
