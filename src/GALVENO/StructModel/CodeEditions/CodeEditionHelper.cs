using SyneLin.WsLibCssService;

namespace GALVENO.StructModel.CodeEditions
{
	/// <summary>
	/// Texts of the code editions a connection is checked by.
	/// </summary>
	public static class CodeEditionHelper
	{
		/// <summary>
		/// The steel edition's name followed by the concrete edition, e.g. "AISC 360-16 LRFD, ACI 318-19";
		/// empty for a code without editions.
		/// </summary>
		public static string GetDesignCodeSpecification(this ICodeEditionData codeEditionData, CodeType codeType)
		{
			if (codeEditionData == null || !CodeEditionDataHelper.ExistsSteelOrConcreteEditionForCodeType(codeType))
			{
				return string.Empty;
			}

			string concrete = codeEditionData.ConcreteEdition switch
			{
				ConcreteCodeEdition.Aci_318_14 => "ACI 318-14",
				ConcreteCodeEdition.Aci_318_19 => "ACI 318-19",
				_ => "ACI 318-25",
			};
			string steel = codeEditionData.SteelEdition?.Name;
			return string.IsNullOrEmpty(steel) ? concrete : steel + ", " + concrete;
		}
	}
}
