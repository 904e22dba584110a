/*
 * Declares two Create overloads that choose an IViewportSettingsStrategy by the type of settings
 * passed in, custom or standard. Callers get the same ApplyTo contract either way.
 */
using PrideZa.Connections.PresentationLogic.Dto;
using PrideZa.Connections.PresentationLogic.Strategies;

namespace PrideZa.Connections.PresentationLogic.Factories
{
    public interface IViewportSettingsStrategyFactory
    {
        IViewportSettingsStrategy Create(CustomViewportSettings customViewportSettings);

        IViewportSettingsStrategy Create(StandardViewportSettings standardViewportSettings);
    }
}
