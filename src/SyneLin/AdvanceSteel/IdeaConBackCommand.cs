/*
 * Registers the ConBack command. On first use it sets up the shared Unity container. It then lets
 * the user pick model objects and converts them into a connection data contract. From that
 * contract it writes an AISC 360-10 LRFD connection into a CONNECTIONS folder under the user's
 * Documents folder and runs an external executable on it when that executable is present. Finally
 * it loads the stored analysis state back into the contract. All work runs inside one transaction
 * with redraw suppressed until the end.
 */
using System;
using Autodesk.AdvanceSteel.Runtime;
using System.Windows;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AdvanceSteel.CADAccess;
using System.IO;

using SyneLin.WsLibCssService;
using SyneLin.ConnectionService.Service;
using SyneLin.IdeaProject;
using SyneLin.MPRL;

using System.Xml.Serialization;
using SyneLin.Common;
using PrideZa.BackgroundServices;
using SyneLin.MprlModel.StorageManager;
using Unity;
using Singletons;


namespace SyneLin.AdvanceSteel
{
    public class IdeaConBackCommand : IdeaConCheckCmdBase
    {
       

        /// <summary>
        /// The base class receives AISC 360-10 LRFD as the design code, and the connection below is
        /// written with that same code.
        /// </summary>
        public IdeaConBackCommand() : base(SyneLin.WsLibCssService.CodeType.IDEACODE_AISC360_10_LRFD)
        {
           
        }

        /// <summary>
        /// UsePickSet lets a selection made before the command is started be used. NoInternalLock
        /// keeps AutoCAD from locking the document automatically for this command.
        /// </summary>
        [CommandMethod("TEST_GROUP", "ConBack", "ConBack", CommandFlags.UsePickSet | CommandFlags.Redraw | CommandFlags.NoInternalLock)]
        public void Create()
        {
            RunBack();
        }

        internal void RunBack()
        {
            bool suppressRedraw = Utility.SuppressRedraw();

            Transaction t = TransactionManager.StartTransaction();
            try
            {
                // The container setup runs only once per session. Later runs find a container
                // already set and skip all of these registrations.
                if (SyneLin.OpenModel.MprlContext.GetUnityContainer() == null)
                {
                    SyneLin.OpenModel.MprlContext.SetUnityContainer(new Unity.UnityContainer());
                    SyneLin.Common.UnitsProvider unitsProvider = new SyneLin.Common.UnitsProvider();
                    SyneLin.OpenModel.MprlContext.GetUnityContainer().RegisterInstance<SyneLin.Common.IUnitsProvider>(unitsProvider);

                    // Unity resolves the factory by building it. Registering that instance then
                    // makes every later resolve return this same object.
                    FastenerLibFactory fastenerlibFactory = SyneLin.OpenModel.MprlContext.GetUnityContainer().Resolve<FastenerLibFactory>();
                    SyneLin.OpenModel.MprlContext.GetUnityContainer().RegisterInstance<FastenerLibFactory>(fastenerlibFactory);

                    // The local-file MPRL manager is moved from ConnectionContext into the
                    // container. After the next line, ConnectionContext holds null for
                    // LocalFileCommon, so the container is where the manager must be fetched from.
                    var manager = SyneLin.OpenModel.MprlContext.GetUnityContainer().RegisterInstance<SyneLin.MPRL.IMprlManager>(SyneLin.OpenModel.Connection.ConnectionContext.GetMprlManager(StorageType.LocalFileCommon));
                    SyneLin.OpenModel.Connection.ConnectionContext.SetMprlManager(StorageType.LocalFileCommon, null);
                }

            }
            catch (Exception)
            {
                throw;
            }

            try
            {
                var selOut = new AdvanceSteelCheckBridge(DesignCode);
                // Unlike ConIxvolix, this passes true as the first argument to SelectModelObjects.
                var selection = selOut.SelectModelObjects(true, false);
                // A cancelled or empty pick ends the command here. The finally block still commits
                // and restores redraw.
                if (selection == null)
                    return;

                ConModeler.Data.ConDataContract conDataContract = selOut.ConvertToContract(selection);
                // The bridge is disposed as soon as the contract exists, and only the contract is
                // used from here on.
                selOut.Dispose();

                // When conversion fails and returns null, nothing is written and no process is
                // started.
                if (conDataContract == null)
                    return;



                string documents = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                string connectionPath = Path.Combine(documents, @"CONNECTIONS");

                // This deletes every file directly in Documents whose name matches *.dll*, for
                // example a.dll or a.dll.config. It does not look inside the CONNECTIONS
                // subfolder.
                foreach (string file in Directory.EnumerateFiles(documents, "*.dll*"))
                {
                    File.Delete(file);
                }

                // The connection is written into connectionPath. The external executable and the
                // results loader below both read from this same folder.
                ConversionServiceTest.CreateConnectionForBackground(conDataContract, SyneLin.WsLibCssService.CodeType.IDEACODE_AISC360_10_LRFD, connectionPath, true, AdvanceSteelCheckBridge.GetResourceString(), null);

               // The executable path is built from the folder that holds this assembly, not from
               // the current directory.
               string prideZaLocation = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), @"PrideZa\PrideZa 18.1\ralleNix.exe");
                
                // A missing executable only produces a debug message. The code still goes on to
                // load results from the folder.
                if (!File.Exists(prideZaLocation))
                {
                    System.Diagnostics.Debug.WriteLine("PrideZa is not installed.");
                }
                else
                {

                    using (System.Diagnostics.Process process = new System.Diagnostics.Process())
                    {
                        // Quotes are added around the path and the argument.
                        var args = "\"" + connectionPath + "\"";
                        prideZaLocation = "\"" + prideZaLocation + "\"";
                        var info = new System.Diagnostics.ProcessStartInfo(prideZaLocation, args);
                        process.StartInfo = info;
                        bool isStarted = process.Start();
                        // WaitForExit blocks the command until the process ends, so results are
                        // read only after it has finished.
                        process.WaitForExit();
                    }
                    
                }
                  // test if result are precalculated
                  
                ConnectionService.Service.ConnectionSrv connectionSrv = new ConnectionService.Service.ConnectionSrv() ;
                // The repository path is set to the folder the connection was just written to, so
                // the service reads from there.
                connectionSrv.LocalRepositoryPath = connectionPath;
                var connection = connectionSrv.GetConnection(default(Guid));
                // The analysis state stored under this connection's ID in connectionPath is put on
                // the contract.
                conDataContract.AnalyseConnectionMethod = ConnectionService.Service.ConnectionSrv.ConResultsState.LoadConnResults(connectionPath, conDataContract.Connection.ID);
            }
            catch (Exception ex)
            {
                // Errors in this block are only written to debug output and are not rethrown, so
                // the command ends normally.
                System.Diagnostics.Debug.WriteLine("Error occured while running ConIxvolix");
                System.Diagnostics.Debug.WriteLine(ex.ToString(10));
            }
            finally
            {
                // Commits even after a logged exception or an early return, then restores the redraw.
                t.Commit();
                Utility.RestoreRedraw();
            }
        }

        

    }

    
}
