using SyneLin.WsLibCssService;

namespace GALVENO.StructModel.CodeEditions
{
	/// <summary>
	/// Which design codes are checked to a chosen edition: only the American codes (AISC 360 steel,
	/// ACI 318 concrete) carry editions.
	/// </summary>
	public static class CodeEditionDataHelper
	{
		public static bool ExistsSteelOrConcreteEditionForCodeType(CodeType codeType)
		{
			return codeType == CodeType.AISC;
		}
	}
}
