/*
 * Declares a strategy that holds viewport settings and applies them to an IViewport.
 */
using CI.GraphicModel;
using PrideZa.Connections.PresentationLogic.Dto;

namespace PrideZa.Connections.PresentationLogic.Strategies
{
    public interface IViewportSettingsStrategy
    {
        ViewportSettings ViewportSettings { get; }

        void ApplyTo(IViewport viewport);
    }
}
