// Newer frameworks have Type.IsAssignableTo; net48 has only IsAssignableFrom, and the parts use it.
namespace System.Reflection
{
	public static class TypeAssignabilityExtensions
	{
		public static bool IsAssignableTo(this Type type, Type targetType) => targetType?.IsAssignableFrom(type) ?? false;
	}
}
