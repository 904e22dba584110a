using SyneLin.Controls.Html;
using PrideZa.Public;
using System;
using System.ComponentModel;
using System.Linq;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Security.Policy;
using System.Windows;
using System.Windows.Controls;
using Unity;
using WpfScreenHelper;

namespace SyneLin.Common
{
  public class DalReportVM<D> : WsDalReport<IWsReport, D>, INotifyPropertyChanged
  where D: class, new()
  {
    #region fields

    #endregion

    #region cons / des

    public DalReportVM(IWsPipe service) : base(service, null)
    {
      Url = null;      
      Data = new D();
    }

    #endregion

    #region properties


    public D Data { get; set; }

    public System.Uri Url { get; private set; }

    #endregion

    #region methods
    /// <summary>
    /// Creates the report document from <c>Data</c>, deleting the existing one first.
    /// </summary>
    /// <param name="callback">The method to call after creating the report or <c>null</c> if no callback is need.</param>
    public void Regenerate(Action<DocumentIdentifierData> callback = null)
    {
      if (IsCreated)
      {
        // Creation waits until the old report's deletion has finished, and Data is read when that
        // happens.
        DeleteReport(() => CreateReport(Data, callback));
      }
      else
      {
        CreateReport(Data, callback);
      }
    }

    protected override void OnCreateReport(DocumentIdentifierData doc)
    {
      base.OnCreateReport(doc);

      // Runs after the base handling, then publishes the new document's address through Url.
      SetUrl(doc.Url);
    }

    protected override void OnDeleteReport()
    {
      base.OnDeleteReport();

      // Url is cleared only once the base deletion handling has run.
      SetUrl(null);
    }

    private void SetUrl(string url)
    {
      if (url != null)
      {
        // System.Uri throws UriFormatException for relative or malformed strings.
        Url = new System.Uri(url);
      }
      else
      {
        Url = null;
      }

      OnPropertyChanged("Url");
    }

    public void PreviewDialog(IUnityContainer container, Action<bool> callback)
    {
      var htmlViewer = new HtmlViewer();
      htmlViewer.NavigateUrl(Url);

      htmlViewer.ShowDialog();

      if (callback != null)
      {
        // A DialogResult that was never set counts as false.
        callback(htmlViewer.DialogResult.HasValue ? htmlViewer.DialogResult.Value : false);
      }
    }
    #endregion

    #region Events

    public event PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged(string name)
    {
      // The local copy keeps the null check and the call on one handler, even if the last
      // subscriber detaches between them.
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null)
      {
        handler(this, new PropertyChangedEventArgs(name));
      }
    }
    #endregion

    #region static methods


    /// <summary>
    /// This method creates the report and shows its preview.
    /// </summary>
    /// <param name="container">The <c>IUnityContainer</c> object.</param>
    /// <param name="instance">The report instance.</param>
    /// <param name="data">The data of the report.</param>
    /// <param name="callback">The method to call after closing the preview or <c>null</c> if no callback method is need.</param>
    public static void PreviewDialog(IUnityContainer container, string instance, D data, Action callback = null)
    {
      // Each call resolves its own view model, and Instance must be set before CreateReport.
      var reportVM = container.Resolve<DalReportVM<D>>();
      reportVM.Instance = instance;

      // When the preview finishes, the report is deleted and the caller's callback runs after that
      // deletion.
      Action<DocumentIdentifierData> onCreated = url => reportVM.PreviewDialog(container, b => reportVM.DeleteReport(callback));
      reportVM.CreateReport(data, onCreated);
    }

    #endregion

    #region private methods
    #endregion
  }
}
