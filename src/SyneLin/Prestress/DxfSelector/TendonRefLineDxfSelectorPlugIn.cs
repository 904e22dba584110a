/*
 * Opens the DXF selector dialog for tendon reference lines, pairing the tendon DAL with the
 * ref-line view model. GoDialog wraps the caller's callback, takes a stream from
 * TendonDxfSelectorVM.GetDemoFile and passes both to the generic base GoDialog under the
 * SelectTendonPath token.
 */
using SyneLin.DxfSelector;
using LanguageExt;
using System;
using System.Windows.Controls;
using System.Windows;
using System.IO;
using Unity;
using SyneLin.Common;

namespace SyneLin.Prestress.DxfSelector
{
    public class TendonRefLineDxfSelectorPlugIn : DxfSelectorPlugIn<TendonDxfSelectorDAL, TendonRefLineDxfSelectorVM>
    {
        public TendonRefLineDxfSelectorPlugIn(IUnityContainer container) : base(container)
        {
        }

        protected override void InitializeVMController(TendonRefLineDxfSelectorVM myVMController)
        {
            // Base setup runs before the ref-line properties are set, so these settings are
            // applied last.
            base.InitializeVMController(myVMController);
            myVMController.SetRefLineDxfSelectorProperties();
        }

        /// <summary>
        /// Static method for running Tendon Selector
        /// </summary>
        /// <param name="container">Unity container</param>
        /// <param name="callback">Action receiving the selected TendonResultData</param>
        /// <param name="owner">Content control of Page</param>
        public static void GoDialog(IUnityContainer container, System.Action<Prestress.DataContract.TendonResultData> callback, ContentControl owner)
        {
            // Adapts the caller's callback: a null DAL is passed on as null, otherwise the DAL's
            // ActiveSelectorResult is forwarded.
            System.Action<TendonDxfSelectorDAL> dalCallback = (service) =>
            {
                if (service == null)
                    callback(null);
                else
                    callback(service.ActiveSelectorResult);
            };

            MemoryStream stream = TendonDxfSelectorVM.GetDemoFile(null);
            DxfSelectorPlugIn<TendonDxfSelectorDAL, TendonRefLineDxfSelectorVM>.GoDialog<TendonRefLineDxfSelectorPlugIn>(container, RegisterToken.SelectTendonPath, stream, dalCallback, owner);
        }
    }
}
