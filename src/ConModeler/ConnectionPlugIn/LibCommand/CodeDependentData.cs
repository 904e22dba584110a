/*
 * Looks up the default welding material name for a design code, using that code's default wizard
 * settings.
 */
using SyneLin.OpenModel.Connection;
using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn.LibCommand
{
	public static class CodeDependentData
	{
		/// <summary>
		/// Return name of default welding material or null
		/// </summary>
		/// <param name="designCode"></param>
		public static string GetDefaultWeldMaterial(CodeType designCode)
		{
			// EN, CUSTOM and UNKNOWN codes return null before any default settings are built.
			switch (designCode)
			{
				case CodeType.EN:
				case CodeType.CUSTOM:
				case CodeType.UNKNOWN:
					return null;
			}

			var codeSettings = DataContract.WizardSettings.Default(designCode);
			var weldRod = codeSettings.DefaultWeldingMaterial;


			// A missing material, or one with a null IdMprl, yields null instead of a name.
			if (weldRod == null || weldRod.IdMprl == null)
				return null;

			return weldRod.ReadName();
		}

	}
}
