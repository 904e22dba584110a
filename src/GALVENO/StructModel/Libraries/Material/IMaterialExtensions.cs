using System.Globalization;

namespace GALVENO.StructModel.Libraries.Material
{
	public static class IMaterialExtensions
	{
		/// <summary>The material's id as text (the key a library item is stored under).</summary>
		public static string GetIdString(this IMaterial material)
		{
			return material.Id.ToString(CultureInfo.InvariantCulture);
		}
	}
}
