/*
 * Maps a steel shape's runtime type to its MPRL cross-section category by exact type equality, so
 * derived types do not match and unlisted types yield null.
 */
using SyneLin.MprlModel;
using PrideZa.CssData.Shapes;
using System;

namespace PrideZa.CssData.Conversion
{
	/// <summary>
	/// Provides methods for converting <see cref="PrideZa.CssData.Shapes.ShapeSteel"/> to CSS type from MPRL.
	/// </summary>
	public static class MprlConvert
	{
		/// <summary>
		/// Converts shape type to <see cref="SyneLin.MprlModel.CssType"/> from MPRL.
		/// </summary>
		public static CssType? GetMprlCssType(Type type)
		{
			// Single angles and every composite built from angles, paired or boxed, report as
			// ANGLE.
			if (type == typeof(ShapeSteelAngle) ||
				type == typeof(ShapeSteelPairLt) ||
				type == typeof(ShapeSteelPairLu) ||
				type == typeof(ShapeSteelBox2L) ||
				type == typeof(ShapeSteelBox4L))
			{
				return CssType.ANGLE;
			}

			if (type == typeof(ShapeSteelChannel) ||
				type == typeof(ShapeSteelBox2U) ||
				type == typeof(ShapeSteelPairUc) ||
				type == typeof(ShapeSteelPairUo))
			{
				return CssType.CHANNEL;
			}

			if (type == typeof(ShapeSteelCircularHollow))
			{
				return CssType.CHS;
			}

			if (type == typeof(ShapeSteelI) ||
				type == typeof(ShapeSteelPairI) ||
				type == typeof(ShapeSteelBox2I))
			{
				return CssType.IShape;
			}

			if (type == typeof(ShapeSteelRectangle))
			{
				return CssType.Rect;
			}

			if (type == typeof(ShapeSteelRectangularHollow))
			{
				return CssType.RHS;
			}

			if (type == typeof(ShapeSteelRound))
			{
				return CssType.Round;
			}

			// ShapeSteelTICut and ShapeSteelT both map to Tee.
			if (type == typeof(ShapeSteelTICut) ||
				type == typeof(ShapeSteelT))
			{
				return CssType.Tee;
			}

			// A null type argument also ends here, since every comparison fails.
			return null;
		}
	}
}
