/*
 * Turns a DxfEntity value into the localized display name held in Resources, for use in WPF
 * bindings. The seven listed kinds get their own resource string, and any other value falls back
 * to its enum name. Conversion works one way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using SyneLin.WsBase.Properties;

namespace SyneLin.DxfSelector
{
	public class EntityTypeConverter : IValueConverter
	{
		public EntityTypeConverter()
		{
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The value must be a boxed DxfEntity, or this cast throws.
			DxfEntity entType = (DxfEntity)value;
			switch (entType)
			{
				case DxfEntity.LINE:
					{
						return Resources.DxfEntityLine;
					}
				case DxfEntity.LWPOLYLINE:
					{
						return Resources.DxfEntityLwPolyline;
					}
				case DxfEntity.POLYLINE:
					{
						return Resources.DxfEntityPolyline;
					}
				case DxfEntity.ARC:
				{
					return Resources.DxfEntityArc;
				}
				case DxfEntity.CIRCLE:
				{
					return Resources.DxfEntityCircle;
				}
				case DxfEntity.TEXT:
				{
					return Resources.DxfEntityText;
				}
				case DxfEntity.SPLINE:
				{
					return Resources.DxfEntitySpline;
				}
			}
			// Kinds without a case, such as newer enum members, show their raw enum name.
			return value.ToString();
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Bindings using this converter must be one-way.
			throw new NotImplementedException();
		}
	}
}
