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
        /// received so far.
        /// </summary>
        public MprlModel.IMprlElement GetMprlElement(string elementName, Guid mprlTableId, MprlModel.IMprlFilter filter, string[] nameConversionTable = null)
        {
            MprlModel.IMprlElement mprlElement = null;
            // The completion callback writes into the captured local mprlElement, so the returned
            // value is whatever that callback has stored by the time line 25 runs.
            IAsyncResult resut = myService.BeginGetMprlElement(elementName, mprlTableId, filter, MprlService_GetMprlElementFinish, null);
            return mprlElement;

            void MprlService_GetMprlElementFinish(IAsyncResult r)
            {
                mprlElement = myService.EndGetMprlElement(r);
            }
        }
	}
}
