using FrameModeler.DataProviderService;

namespace FrameModeler
{
    /// <summary>Data access of the frame modeler (DalMainModel).</summary>
    public interface IDalMainModel
    {
        /// <summary>The frame data provider service; null when the pipe has none.</summary>
        IFrameDataProvider DataProvider { get; }
    }
}
