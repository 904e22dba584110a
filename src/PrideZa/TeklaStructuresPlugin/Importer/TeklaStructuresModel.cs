using Tekla.Structures.Model;

namespace PrideZa.TeklaStructuresPlugin.Importer
{
	/// <summary>
	/// Access to the model currently open in the host program.
	/// </summary>
	internal static class TeklaStructuresModel
	{
		public static Model GetModel() => new Model();
	}
}
