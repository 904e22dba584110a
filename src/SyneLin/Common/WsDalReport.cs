using System;
using System.Threading.Tasks;

namespace SyneLin.Common
{
    /// <summary>
    /// Report data access through a pipe to the report service R, which works on the instance
    /// named by Instance; the data D goes over binary-serialized.
    /// </summary>
    public class WsDalReport<R, D> : IWsDalReport<D>
        where R : class, IWsReport
        where D : class
    {
        protected IWsPipe myService;

        private DocumentIdentifierData myDocument;

        public WsDalReport(IWsPipe service, string instance)
        {
            myService = service;
            Instance = instance;
        }

        public string Instance { get; set; }

        public bool IsCreated => myDocument != null;

        public void CreateReport(D data, Action<DocumentIdentifierData> callbackDoc)
        {
            myService.Invoke<R, DocumentIdentifierData>(Instance, "CreateReport", new object[] { DataSerializer<D>.WriteBIN(data) }, doc =>
            {
                OnCreateReport(doc);
                callbackDoc?.Invoke(doc);
            });
        }

        public Task<DocumentIdentifierData> CreateReport(D data)
        {
            var source = new TaskCompletionSource<DocumentIdentifierData>();
            CreateReport(data, doc => source.SetResult(doc));
            return source.Task;
        }

        /// <summary>Deletes the created report; with none, only calls back.</summary>
        public void DeleteReport(Action callback)
        {
            if (!IsCreated)
            {
                callback?.Invoke();
                return;
            }

            myService.Invoke<R>(Instance, "DeleteReport", new object[] { myDocument }, () =>
            {
                OnDeleteReport();
                callback?.Invoke();
            });
        }

        public void InvokeAction(string actionName, object[] parameters, Action callback)
        {
            myService.Invoke<R>(Instance, actionName, parameters, callback);
        }

        protected virtual void OnCreateReport(DocumentIdentifierData doc)
        {
            myDocument = doc;
        }

        protected virtual void OnDeleteReport()
        {
            myDocument = null;
        }
    }
}
