/*
 * Registers the ConIxvolix command. It lets the user pick model objects and saves that selection
 * as XML to a file chosen in a save dialog; no connection is built. The selection is turned into a
 * SelectionDescriptorSerializableRevit and written with XmlSerializer. The ConIxvolixToProject
 * command reads that type back. Work runs inside a transaction with redraw suppressed until the
 * finally block.
 */
using System;
using Autodesk.AdvanceSteel.Runtime;
using System.Windows;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AdvanceSteel.CADAccess;
using System.IO;
using Microsoft.Win32;

using SyneLin.WsLibCssService;
using SyneLin.ConnectionService.Service;
using SyneLin.IdeaProject;
using SyneLin.MPRL;

using System.Xml;
using System.Xml.Serialization;
using SyneLin.Common;
using PrideZa.BackgroundServices;
using SyneLin.MprlModel.StorageManager;
using Singletons;



namespace SyneLin.AdvanceSteel
{
    public class IdeaConIxvolixCommand : IdeaConCheckCmdBase
    {
       

        public IdeaConIxvolixCommand() : base(SyneLin.WsLibCssService.CodeType.IDEACODE_AISC360_10_LRFD)
        {
           
        }

        [CommandMethod("TEST_GROUP", "ConIxvolix", "ConIxvolix", CommandFlags.UsePickSet | CommandFlags.Redraw)]
        public void Create()
        {
            RunIxvolix();
        }

        internal void RunIxvolix()
        {
            bool suppressRedraw = Utility.SuppressRedraw();

            Transaction t = TransactionManager.StartTransaction();
            try
            {
               
                var selOut = new AdvanceSteelCheckBridge(DesignCode);
                var selection = selOut.SelectModelObjects(false, false);
                if (selection == null)
                    return;

                // The bridge is disposed before the dialog opens. The selection it returned is
                // still used afterwards.
                selOut.Dispose();

                SaveFileDialog browser = new SaveFileDialog();
                browser.Title = "Select generated XML file for Ixvolix...";
                browser.FilterIndex = 1;
                browser.OverwritePrompt = true;

                var res = browser.ShowDialog();
                // ShowDialog returns a nullable bool, and only an explicit OK gives true.
                // Cancelling or closing the dialog writes nothing.
                if (res == true)
                {
                    SelectionDescriptorSerializableRevit selSer = selection.GetSerializableObject();
                    XmlSerializer ser = new XmlSerializer(selSer.GetType());
                    // XmlWriter.Create replaces any existing file. The dialog has already asked
                    // the user to confirm through OverwritePrompt.
                    using (XmlWriter writer = XmlWriter.Create(browser.FileName))
                    {
                        ser.Serialize(writer, selSer);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Error occured while running ConIxvolix");
                System.Diagnostics.Debug.WriteLine(ex.ToString(10));
            }
            finally
            {
                // The transaction is disposed here and never committed.
                if (t != null)
                    t.Dispose();
                // Redraw is restored in the finally block, so an early return restores it too.
                Utility.RestoreRedraw();
            }
        }
    }

    
}
