/*
 * Converts between the selection kinds, the requested-item kinds and the structural model
 * interface types. The bulk flag only affects connections, and any value without a mapping throws
 * ArgumentOutOfRangeException.
 */
using System;
using Prism.Ioc;
using PrideZa.Plugin;
using PrideZa.Store.States;

namespace ValroTra
{
	internal static class MenuContext
	{
		/// <summary>
		/// Connection and BulkConnection both map to Connection, so the bulk distinction is lost
		/// here. Converting back restores it only when bulkSelection is true.
		/// </summary>
		public static SelectedItemType Convert(this RequestedItemsType type)
		{
			switch (type)
			{
				case RequestedItemsType.Connection:
				case RequestedItemsType.BulkConnection:
					return SelectedItemType.Connection;
				case RequestedItemsType.SubStrucure:
					return SelectedItemType.Member;
				default:
					throw new ArgumentOutOfRangeException(nameof(type));
			}
		}

		public static RequestedItemsType Convert(this SelectedItemType type, bool bulkSelection = false)
		{
			switch (type)
			{
				case SelectedItemType.Connection:
					if (bulkSelection)
						return RequestedItemsType.BulkConnection;
					return RequestedItemsType.Connection;
				case SelectedItemType.Member:
					return RequestedItemsType.SubStrucure;
				default:
					throw new ArgumentOutOfRangeException(nameof(type));
			}
		}

		/// <summary>
		/// Compares for exact type equality, so a type that merely implements IConnectionPoint or
		/// ISubStructure does not match and throws.
		/// </summary>
		public static RequestedItemsType Convert(this Type type, bool bulkSelection = false)
		{
			if (type == typeof(GALVENO.StructModel.Structure.IConnectionPoint))
			{
				if (bulkSelection)
					return RequestedItemsType.BulkConnection;
				else
					return RequestedItemsType.Connection;
			}
			else if (type == typeof(GALVENO.StructModel.Structure.ISubStructure))
			{
				return RequestedItemsType.SubStrucure;
			}

			throw new ArgumentOutOfRangeException(nameof(type));
		}
	}
}
