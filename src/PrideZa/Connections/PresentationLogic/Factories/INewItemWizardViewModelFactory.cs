/*
 * Declares the single asynchronous way to build the new-item wizard view model from a
 * first-connection flag, a design code and a completion callback.
 */
using System;
using System.Threading.Tasks;
using SyneLin.WsLibCssService;
using PrideZa.Connections.PresentationLogic.ViewModels.Wizard;

namespace PrideZa.Connections.PresentationLogic.Factories
{
    public interface INewItemWizardViewModelFactory
    {
        Task<INewItemWizardViewModel> CreateAsync(bool isFirstConnection, CodeType designCode, Action onFinishedCallback);
    }
}
