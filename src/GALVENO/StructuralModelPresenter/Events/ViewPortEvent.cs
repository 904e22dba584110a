using Prism.Events;

namespace GALVENO.StructuralModelPresenter.Events
{
    /// <summary>
    /// Event for the presenter
    /// </summary>
    class ViewPortEvent : PubSubEvent<ViewPortEventArg>
    {
    }
}
