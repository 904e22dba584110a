/*
 * Exposes the design code chosen for the new item.
 */
using SyneLin.WsLibCssService;

namespace PrideZa.Connections.PresentationLogic.ViewModels.Wizard
{
    public interface ICodeTypeViewModel
    {
        CodeType NewItemDesignCode { get; }
    }
}
