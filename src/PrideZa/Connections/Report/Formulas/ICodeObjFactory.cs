/*
 * Picks a FormulasGenerator for a given connection output type, and exposes a ResourceManager for
 * code references.
 */
using System.Resources;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.ConnectionBasicTypes.Data;

namespace PrideZa.Connections.Report.Formulas;

public interface ICodeObjFactory
{
	FormulasGenerator GetFormulasGenerator(ConnOutputType connType);

	ResourceManager GetCodeReferenceManager();
}
