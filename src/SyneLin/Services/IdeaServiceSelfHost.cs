/*
 * Hosts a WCF service of type ServiceType, exposing contract ServiceContractType, on a local named
 * pipe. Once the pipe is listening it signals another party through a named event, which that
 * party must already have created. The names of the event and the pipe are both built from
 * baseName and the serviceId passed to CreateService, so both sides must agree on them. Dispose
 * closes the host and clears it, and CreateService refuses to run while a host is still held.
 */
using System;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading;
using System.Windows;

namespace SyneLin.Services
{
    public class IdeaServiceSelfHost<ServiceContractType, ServiceType> : IDisposable
    {
        public IdeaServiceSelfHost(String baseName)
        {
            this.baseName = baseName;
        }

        public void CreateService(String serviceId)
        {
            if (host != null)
                throw new InvalidOperationException("Server is already running");
            try
            {
                // OpenExisting throws when no event with this name exists. That exception falls to
                // the general catch below, before any host is created.
                using (EventWaitHandle ewh = EventWaitHandle.OpenExisting(String.Format("{0}Event{1}", baseName, serviceId.ToString())))
                {
                    String serviceUri = String.Format("net.pipe://localhost/{0}Pipe{1}", baseName, serviceId);

                    host = new ServiceHost(typeof(ServiceType), new Uri[] { new Uri(serviceUri) });
                    // The empty endpoint address places the endpoint at the base pipe URI. Sends
                    // and receives never time out, while opening and closing each get one minute.
                    host.AddServiceEndpoint(typeof(ServiceContractType), new NetNamedPipeBinding(NetNamedPipeSecurityMode.None)
                    { OpenTimeout = new TimeSpan(0, 0, 1, 0), SendTimeout = TimeSpan.MaxValue, ReceiveTimeout = TimeSpan.MaxValue, CloseTimeout = new TimeSpan(0, 0, 1, 0) }, "");
                    host.Open();
                    host.Closing += delegate (System.Object obj, System.EventArgs arg)
                      {
                        OnServiceClosing(obj, arg);
                      };

                    Trace.WriteLine(String.Format("Service is hosting on a named pipe '{0}'", serviceUri));
                    // The event is set only after Open has returned, so a process waiting on it
                    // can connect without racing the creation of the pipe.
                    ewh.Set();
                    ewh.Close();
                }

            }
            catch (CommunicationException ce)
            {
                MessageBox.Show(String.Format("An exception occured: {0}", ce.Message));
                // After Abort, host keeps its reference, so a later CreateService on this instance
                // still throws.
                host?.Abort();
            }
            catch (Exception e)
            {
                MessageBox.Show(String.Format("An exception occured: {0}", e.Message));
                host?.Abort();
            }
        }

        private static void OnServiceClosing(System.Object obj, System.EventArgs arg)
        {
            if (obj == null)
                return;

            IDisposable disposable = obj as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }

        private string baseName;
        private ServiceHost host;

        #region IDisposable implementation
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // The disposed flag makes repeated Dispose calls close the host only once.
                    if (this.host != null)
                    {
                        this.host.Close();
                        this.host = null;
                    }
                }
                this.disposed = true;
            }
        }
        private bool disposed = false;
        #endregion
    }
}
