using Sentry;
using System;
using System.ServiceModel;

namespace SyneLin.WsLibCssService.MprlSimple
{
	/// <summary>
	/// Adapter 
	/// </summary>
	public class MprlServiceAdapter : MPRL.IGetMprlElement
	{
        IMprlSimpleService myService;
        public MprlServiceAdapter(IMprlSimpleService service)
        { 
            myService = service;
        }
        /// <summary>
        /// Forwards the request to the service as an asynchronous call and returns the element
        /// once the call has completed.
        /// </summary>
        public MprlModel.IMprlElement GetMprlElement(string elementName, Guid mprlTableId, MprlModel.IMprlFilter filter, string[] nameConversionTable = null)
        {
            MprlModel.IMprlElement mprlElement = null;
            // EndGetMprlElement blocks until the asynchronous call has completed, so the returned
            // value is the element delivered by the service.
            IAsyncResult resut = myService.BeginGetMprlElement(elementName, mprlTableId, filter, null, null);
            mprlElement = myService.EndGetMprlElement(resut);
            return mprlElement;

            void MprlService_GetMprlElementFinish(IAsyncResult r)
            {
                mprlElement = myService.EndGetMprlElement(r);
            }
        }
	}
}
