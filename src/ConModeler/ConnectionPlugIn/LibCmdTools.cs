using System.Linq;
using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Helpers shared by the library commands.
	/// </summary>
	public static class LibCmdTools
	{
		/// <summary>
		/// The project's material of the given kind named <paramref name="name"/>, or null.
		/// </summary>
		public static MaterialMprlData ParseMaterial(string name, ConnectionDataContract dataWs, MaterialType type)
		{
			return dataWs?.Materials.Values
				.FirstOrDefault(m => m.IdMprl != null && m.IdMprl.Type == type && m.IdMprl.Name == name)?.IdMprl;
		}

		/// <summary>
		/// Name of the weld's material; without one, the default weld material of the design code.
		/// </summary>
		public static string GetWeldMaterialName(WeldDataCmdProp prop, CodeType designCode)
		{
			return prop?.Material?.Name ?? LibCommand.CodeDependentData.GetDefaultWeldMaterial(designCode);
		}

		/// <summary>
		/// True when the member exists at the current operation: it was made by an earlier one.
		/// </summary>
		public static bool CheckBeamOperationId(int currentOperationId, int beamOperationId) => beamOperationId < currentOperationId;
	}
}
