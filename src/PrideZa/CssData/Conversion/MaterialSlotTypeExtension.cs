using System;
using PrideZa.CssData.Shapes;
using SyneLin.WsLibCssService;

namespace PrideZa.CssData.Conversion
{
	/// <summary>
	/// Contains extensions for <see cref="PrideZa.CssData.Shapes.MaterialSlotType"/>
	/// </summary>
	public static class MaterialSlotTypeExtension
	{
		/// <summary>
		/// Converts material slot type to material type.
		/// </summary>
		public static MaterialType ToMaterialType(this MaterialSlotType materialSlotType)
		{
			// One-to-one mapping, mirrored by MaterialTypeExtension.ToMaterialSlotType; adding a
			// kind needs both switches changed.
			switch (materialSlotType)
			{
				case MaterialSlotType.Steel:
					return MaterialType.Steel;
				case MaterialSlotType.Concrete:
					return MaterialType.Concrete;
				case MaterialSlotType.Weld:
					return MaterialType.Weld;
				case MaterialSlotType.Timber:
					return MaterialType.Timber;
				default:
					// Any other value, including an undefined cast integer, throws.
					throw new NotSupportedException($"Material slot type {materialSlotType} is not supported.");
			}
		}
	}
}
