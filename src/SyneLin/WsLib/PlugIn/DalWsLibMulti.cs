using System;
using System.Windows.Media.Imaging;
using CI.SceneDrw2D;
using SyneLin.Common;

namespace SyneLin.WsLib.PlugIn
{
    /// <summary>
    /// A data access wrapper that invokes a library service through a pipe.
    /// </summary>
    /// <typeparam name="T">An implementation to a service contract selected by the user of this class.</typeparam> 
    public class DalWsLibMulti<T> : IDalWsLibMulti, IDisposable where T : class, IWsLib
    {
        /// <summary>
        /// An interface to a pipe service.
        /// </summary>
        protected SyneLin.Common.IWsPipe myService;

        /// <summary>
        /// Can identify a working instance on the server side.
        /// </summary>
        protected string myInstance;

        /// <summary>
        /// This creates a new instance of an DalWsLibMulti object associated with a library project.
        /// </summary>
        /// <param name="service">A <see cref="SyneLin.Common.IWsPipe"/> object.</param>
        /// <param name="instance">An instance identifier.</param>
        public DalWsLibMulti(SyneLin.Common.IWsPipe service, string instance = null)
        {
            myService = service;
            myInstance = instance;
        }

        /// <summary>
        /// An opener of the library item.
        /// </summary>
        public void OpenLibItem(byte[] initData, Action<LibItemDefine> callback)
        {
            // If the pipe has no service, the request is dropped and the callback is never
            // invoked.
            if (myService.GetService() != null)
                myService.Invoke<T, LibItemDefine>(myInstance, "OpenLibItem", new object[] { initData },
                    (ret) =>
                    {
                        // The callback is optional; without one the opened item definition is
                        // discarded.
                        if (callback != null) callback(ret);
                    }
                    );
        }

        /// <summary>
        /// A closure of the library item.
        /// </summary>
        public void CloseLibItem(Guid libID, Action<bool> callback)
        {
            if (libID == Guid.Empty && callback != null)
                callback(false);

            // The callback gets true once the remote call returns; the remote close hands back no
            // value.
            if (myService.GetService() != null)
                myService.Invoke<T>(myInstance, "CloseLibItem", new object[] { new GuidParam() { Value = libID } },
                    () =>
                    {
                        if (callback != null) callback(true);
                    }
                    );
        }

        /// <summary>
        /// A performer of validation.
        /// </summary>
        public void Validate(Guid libID, bool initial, LibItemData libData, Action<ValidateResult> callback)
        {
            if (libID == Guid.Empty && callback != null)
                callback(null);

            // Arguments go in this order: the id wrapped in a GuidParam, the flag in a BoolParam,
            // then the item data as is.
            myService.Invoke<T, ValidateResult>(myInstance, "Validate",
                new object[] { new GuidParam() { Value = libID }, new BoolParam() { Value = initial }, libData }, 
                (ret) =>
                {
                    if (callback != null) callback(ret);
                }
                );
        }

        /// <summary>
        /// A performer of 2D scene generation.
        /// </summary>
        public void GetScene2D(Guid libID, LibItemData libData, Action<Scene2D> callback)
        {
            if (libID == Guid.Empty && callback != null)
                callback(null);

            // This resolves T and calls it directly, so myInstance is not sent with this request,
            // unlike the Invoke-based requests.
            myService.DoWithResolvedInterface<T>(
                (wsLib) =>
                {
                    Scene2D ret = wsLib.GetScene2D(libID, libData);
                    if (callback != null) 
                        callback(ret);
                });
        }

        /// <summary>
        /// A performer of a help picture retrieval.
        /// </summary>
        public void GetHelpPicture(Guid libID, Action<BitmapImage> callback)
        {
            if (libID == Guid.Empty && callback != null)
                callback(null);

            myService.DoWithResolvedInterface<T>(
                (wsLib) =>
                {
                    BitmapImage ret = wsLib.GetHelpImage(libID);
                    if (callback != null)
                        callback(ret);
                });
        }

        /// <summary>
        /// A creator of information report.
        /// </summary>
        public void CreateInfoReport<S>(Guid libID, S setup, Action<Uri> callback) where S : class
        {
            if (libID == Guid.Empty && callback != null)
                callback(null);

            // The setup goes over the pipe as binary written by DataSerializer<S>, so S must be
            // something that serializer can write.
            myService.Invoke<T, SyneLin.Common.DocumentIdentifierData>(myInstance, "CreateInfoReport",
                new object[] { new GuidParam() { Value = libID }, SyneLin.Common.DataSerializer<S>.WriteBIN(setup) },
                (ret) =>
                {
                    // The callback gets null when there is no result or no Url. A Url that is not
                    // an absolute URI makes the Uri constructor throw UriFormatException.
                    Uri uri = null;
                    if (ret != null && ret.Url != null)
                        uri = new Uri(ret.Url);

                    if (callback != null)
                        callback(uri);
                }
                );
        }

        /// <summary>
        /// Releases all resources used by the current instance of the class.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
