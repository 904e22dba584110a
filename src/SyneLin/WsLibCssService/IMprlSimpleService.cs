using System;
using SyneLin.MprlModel;

namespace SyneLin.WsLibCssService
{
    /// <summary>Service reading elements of the section and material library (MPRL), called asynchronously.</summary>
    public interface IMprlSimpleService
    {
        /// <summary>Starts reading the element named <paramref name="elementName"/> of table <paramref name="mprlTableId"/>.</summary>
        IAsyncResult BeginGetMprlElement(string elementName, Guid mprlTableId, IMprlFilter filter, AsyncCallback callback, object asyncState);

        /// <summary>The element read by the call <paramref name="result"/> stands for.</summary>
        IMprlElement EndGetMprlElement(IAsyncResult result);
    }
}
