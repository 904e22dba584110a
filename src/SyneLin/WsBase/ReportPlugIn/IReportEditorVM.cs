/*
 * Contract for a report editor view model. It exposes report addresses as strings and Uris, the
 * required culture, flags for export and regeneration, an undo/redo service, a Unity container and
 * an action command. It repeats the controller life cycle of open, update, refresh, close and
 * CanClose through callbacks. It can also create a report asynchronously with cancellation, or
 * produce output to a given path through GenerateWordFromCmd.
 */
using SyneLin.Common.UndoRedo;
using System;
using System.ComponentModel;
using System.Threading;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using Prism.Commands;
using Unity;

namespace SyneLin.WsBase.ReportPlugIn;

public interface IReportEditorVM
{
    string ReportUrl { get; set; }
    string ReportWithHeaderUrl { get; set; }

    bool DisabledExportByStudent { get; set; }

    bool AlwaysRegenerate { get; set; }
    bool BChangedSetupData { get; set; }
    bool IsEnabledExport { get; set; }

    IUrService UndoRedo { get; }

    DelegateCommand<string> ActionCommand { get; }

    bool IsEnabled { get; set; }
    Uri Url { get; set; }
    Uri ReportHeaderUrl { get; set; }
    IUnityContainer Container { get; }
    System.Globalization.CultureInfo RequiredCulture { get; set; }
    string TaskID { get; set; }

    void RefreshReports();
    void GenerateWordFromCmd(string cmdOutputPath);
    void OpenData(System.Action<bool> callback);
    void CanEnterTask(string _oldTask, string _newTask, System.Action<bool> callback);
    void InvalidateReports();
    void CloseData(System.Action callback);
    void UpdateData(System.Action callback);
    void RefreshData(System.Action<bool> callback);
    System.Windows.Controls.Control GetMainControl();
    System.Windows.Controls.Control GetDataControl();
    System.Windows.Controls.Control GetDetailControl();
    System.Collections.Generic.IEnumerable<System.Windows.Controls.Control> GetRibbonControls();
    void OnIdle();
    /// <summary>
    /// PropertyChanged is declared directly rather than by inheriting INotifyPropertyChanged, so
    /// WPF bindings see changes only if the implementing class also implements that interface.
    /// </summary>
    event Action<object, DataChangedEventArg> OnChangedData;
    bool CanEnableTask(string task);
    void RefreshUI();
    void RaiseMainSceneRegenerate();
    void RaiseDetailSceneRegenerate();
    /// <summary>
    /// Dispose is declared directly rather than through IDisposable, so a using statement over an
    /// IReportEditorVM-typed variable does not compile.
    /// </summary>
    void Dispose();
    event PropertyChangedEventHandler PropertyChanged;
    void GoReport();
    /// <summary>
    /// The token lets callers cancel report creation; the task yields a DocumentIdentifierData, the
    /// same type that IWsDalReport.CreateReport returns.
    /// </summary>
    System.Threading.Tasks.Task<DocumentIdentifierData> CreateReport(CancellationToken token);
    void CanClose(System.Action<bool> callback);
}
