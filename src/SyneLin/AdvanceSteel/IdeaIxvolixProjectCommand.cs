/*
 * Registers the modal ConIxvolixToProject command. It asks for a file and deserializes a saved
 * selection from it, then rebuilds a live SelectionDescriptor and builds a connection data
 * contract from that. The contract is written as an AISC 360-10 LRFD connection next to the chosen
 * file. The transaction is disposed and redraw is restored in the finally block on every path,
 * including early returns.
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

using System.Xml.Serialization;
using SyneLin.Common;
using PrideZa.BackgroundServices;
using SyneLin.MprlModel.StorageManager;
using Singletons;



namespace SyneLin.AdvanceSteel
{
    public class IdeaIxvolixProjectCommand : IdeaConCheckCmdBase
    {
       

        public IdeaIxvolixProjectCommand() : base(SyneLin.WsLibCssService.CodeType.IDEACODE_AISC360_10_LRFD)
        {
           
        }

        [CommandMethod("TEST_GROUP", "ConIxvolixToProject", "ConIxvolixToProject", CommandFlags.Modal)]
        public void Create()
        {
            RunIxvolixToProject();
        }

        internal void RunIxvolixToProject()
        {
            bool suppressRedraw = Utility.SuppressRedraw();

            Transaction t = TransactionManager.StartTransaction();
            try
            {
                // The Advance Steel document is mapped to its AutoCAD document, which supplies the
                // editor used for the file prompt.
                Autodesk.AutoCAD.ApplicationServices.Document acDoc = Hooks.AutoCADHooks.MapDocument(Hooks.AdvanceSteelHooks.Doc());
                Editor acEd = acDoc.Editor;
                Autodesk.AutoCAD.DatabaseServices.Database acCurDb = acDoc.Database;
                PromptFileNameResult openFile = acEd.GetFileNameForOpen("Select file to open");
                // Cancel, or any status other than OK, ends the command without reading anything.
                if (openFile.Status != PromptStatus.OK)
                {
                    return;
                }
                string fileToOpen = openFile.StringResult;
                // A path to a file that does not exist ends the command silently.
                if(!File.Exists(fileToOpen))
                {
                    return;
                }

                // Reads back the selection saved by the ConIxvolix command, which writes the same
                // SelectionDescriptorSerializableRevit type.
                XmlSerializer ser = new XmlSerializer(typeof(SelectionDescriptorSerializableRevit));
                // FileShare.Read lets other readers open the file at the same time. The stream is
                // closed right after deserializing.
                FileStream fs = new FileStream(fileToOpen, FileMode.Open, FileAccess.Read, FileShare.Read);
                SelectionDescriptorSerializableRevit selectionSer = (SelectionDescriptorSerializableRevit)ser.Deserialize(fs);
                fs.Close();

                SelectionDescriptor selection = new SelectionDescriptor();
                // The new descriptor is filled from the deserialized object. The contract is
                // therefore built from the saved selection, not from a pick in the drawing.
                selection.SetFrom(selectionSer);

                AdvanceSteelCheckBridge selOut = new AdvanceSteelCheckBridge(DesignCode);
                ConModeler.Data.ConDataContract conDataContract = selOut.BuildDataContract(selection);
                selOut.Dispose();
                if (conDataContract == null)
                    return;

                // For example, C:\work\sel.xml gives the path C:\work\sel.xml.ideaCon, and the
                // folder C:\work is the one scanned below.
                string connectionPath = string.Concat(fileToOpen, @".ideaCon");
                string connectionFolder = Path.GetDirectoryName(connectionPath);
                // This is true only when a directory already has that name. In that case the
                // output moves to Documents\CONNECTIONS, and Documents becomes the folder scanned
                // below.
                if (Directory.Exists(connectionPath))
                {
                    connectionFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    connectionPath = Path.Combine(connectionFolder, @"CONNECTIONS");
                }
                // Files matching *.dll* are deleted directly in connectionFolder, which is the
                // chosen file's folder, or Documents in the fallback case.
                foreach (string file in Directory.EnumerateFiles(connectionFolder, "*.dll*"))
                {
                    File.Delete(file);
                }

                // create connection file
                ConversionServiceTest.CreateConnectionForBackground(conDataContract, SyneLin.WsLibCssService.CodeType.IDEACODE_AISC360_10_LRFD, connectionPath, true, AdvanceSteelCheckBridge.GetResourceString(), null);
                // Returning here still runs the finally block.
                return;
            }
            catch (Exception ex)
            {
                // Failures, including malformed XML from Deserialize, are only written to debug
                // output.
                System.Diagnostics.Debug.WriteLine("Error occured while running ConIxvolix");
                System.Diagnostics.Debug.WriteLine(ex.ToString(10));
            }
            finally
            {
                if (t != null)
                    t.Dispose();
                Utility.RestoreRedraw();
            }
        }
    }


}
