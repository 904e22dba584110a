using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PrideZa.CssData.Shapes
{
	/// <summary>
	/// Ids, titles and material slots of the shape types: every shape record carries a public
	/// static readonly Guid Id and a static TypeName.
	/// </summary>
	public static class ShapeId
	{
		private static readonly Lazy<Dictionary<Guid, Type>> Guid2Type = new Lazy<Dictionary<Guid, Type>>(() =>
			LoadableTypes()
				.Where(t => t.Namespace == typeof(ICssShape).Namespace && t.IsClass && !t.IsAbstract && typeof(ICssShape).IsAssignableFrom(t) && IdField(t) != null)
				.ToDictionary(t => (Guid)IdField(t).GetValue(null)));

		/// <summary>The id of the shape's type.</summary>
		public static Guid GetId(ICssShape shape)
		{
			return GetId(shape.GetType());
		}

		/// <summary>The shape type of the id; null for an unknown id.</summary>
		public static Type GetType(Guid id)
		{
			return Guid2Type.Value.TryGetValue(id, out Type type) ? type : null;
		}

		/// <summary>The id of the shape type a shape of this type is cut or composed from (its Subshape); null when it has none.</summary>
		public static Guid? GetSubShapeId(Type shapeType)
		{
			PropertyInfo subshape = shapeType?.GetProperty("Subshape");
			if (subshape == null || !typeof(ICssShape).IsAssignableFrom(subshape.PropertyType))
			{
				return null;
			}

			return GetId(subshape.PropertyType);
		}

		/// <summary>The shown name of the shape's type.</summary>
		public static string GetTitle(ICssShape shape)
		{
			return (string)shape.GetType().GetProperty("TypeName", BindingFlags.Public | BindingFlags.Static)?.GetValue(null);
		}

		/// <summary>
		/// The material slots of the shape: slot 0 takes the material the shape is made of, then one
		/// weld slot for each weld of the shape, in the order the welds are declared.
		/// </summary>
		public static MaterialSlotType[] GetMaterialSlots(ICssShape shape)
		{
			Type type = shape.GetType();
			MaterialSlotType main = type.Name.StartsWith("ShapeConcrete", StringComparison.Ordinal) ? MaterialSlotType.Concrete
				: type.Name.StartsWith("ShapeTimber", StringComparison.Ordinal) ? MaterialSlotType.Timber
				: MaterialSlotType.Steel;
			IEnumerable<MaterialSlotType> welds = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
				.Where(p => p.PropertyType == typeof(Weld))
				.OrderBy(p => p.MetadataToken)
				.Select(p => MaterialSlotType.Weld);
			return new[] { main }.Concat(welds).ToArray();
		}

		/// <summary>The types of the shapes' assembly that load (where UI types of the assembly can't, the shape records still do).</summary>
		private static IEnumerable<Type> LoadableTypes()
		{
			try
			{
				return typeof(ICssShape).Assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				return e.Types.Where(t => t != null);
			}
		}

		private static Guid GetId(Type shapeType)
		{
			return (Guid)IdField(shapeType).GetValue(null);
		}

		private static FieldInfo IdField(Type shapeType)
		{
			FieldInfo field = shapeType.GetField("Id", BindingFlags.Public | BindingFlags.Static);
			return field != null && field.FieldType == typeof(Guid) ? field : null;
		}
	}
}
