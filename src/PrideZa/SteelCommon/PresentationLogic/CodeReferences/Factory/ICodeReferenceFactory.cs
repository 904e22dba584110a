using GALVENO.StructModel.CodeEditions;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;
using SyneLin.WsLibCssService;

namespace PrideZa.SteelCommon.PresentationLogic.CodeReferences.Factory
{
	/// <summary>
	/// Hands out the code reference provider of a design code and its code editions.
	/// </summary>
	public interface ICodeReferenceFactory
	{
		ICodeReferenceProvider GetCodeReferenceProvider(CodeType designCode, ICodeEditionData codeEditionData);
	}
}
