using SyneLin.Common.PlugIn;

namespace SyneLin.Common;

/// <summary>
/// Main plug-in interface for projects without WsBase
/// </summary>
public interface IMainPlugIn<D> : IPlugIn, IReportProvider
{
    /// <summary>
    /// Receives the plug-in's typed data object D.
    /// </summary>
    void InitializeData(D data);

    /// <summary>
    /// taskID defaults to null when a caller passes no task.
    /// </summary>
    void SetDefaultTask(string taskID = null);
}
