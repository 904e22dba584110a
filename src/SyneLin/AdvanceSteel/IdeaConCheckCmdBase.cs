/*
 * Runs the connection check shared by the per-code commands, where each subclass passes a design
 * code to the constructor and calls RunConCheck from its command method. RunConCheck checks the
 * licence and opens a top Advance Steel transaction. It then has AdvanceSteelCheckBridge build a
 * contract for that code, writes it under Documents\PrideZa and starts the standalone checker from
 * this assembly's folder with that path. Errors appear in alert dialogs, the transaction is
 * disposed in finally, and temporary solids are removed afterwards except on the null-contract
 * return.
 */
namespace SyneLin.AdvanceSteel
{
	using System;
	using System.Diagnostics;
	using System.IO;
	using System.Windows;
	using Autodesk.AdvanceSteel.CADAccess;
	using Autodesk.AdvanceSteel.Connection;
	using Autodesk.AdvanceSteel.Runtime;
	using ConModeler.Data;
	using SyneLin.WsLibCssService;
	using Microsoft.Win32;
	using Singletons;
	using OM = SyneLin.OpenModel;

	public class IdeaConCheckCmdBase
    {
		/// <summary>
		/// Static, so one value is shared by every command instance in the process.
		/// </summary>
		public static bool ResourcesInitialized = false;

		internal IdeaConCheckCmdBase(CodeType code)
        {
            this.DesignCode = code;
        }

        internal CodeType DesignCode { get; set; }

        internal void RunConCheck()
        {
			// This runs outside the try, so an exception from the licence check reaches the caller
			// with no alert and before any transaction opens.
			bool acceptLicense = LicenseCheck.VerifyLicence();
            Autodesk.AdvanceSteel.CADAccess.Transaction transaction = Autodesk.AdvanceSteel.CADAccess.Transaction.StartTopTransaction();
            try
            {
				AdvanceSteelCheckBridge infos = new AdvanceSteelCheckBridge(DesignCode);
				ConDataContract conData = infos.CreateContract(false);
				infos.Dispose();
                // Returning here still disposes the transaction in finally, but it skips
                // DeleteTemporarySolids below the try.
                if (conData == null) return;

                string outPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                string appPath = System.IO.Path.Combine(outPath, "PrideZa");

                // Clears old ConTest_*.imxml files from the Documents folder itself, not from the
                // PrideZa path written below.
                foreach (var fileName in System.IO.Directory.EnumerateFiles(outPath, "ConTest_*.imxml"))
                {
                    System.IO.File.Delete(fileName);
                }

                // Writes to Documents\PrideZa, the same path passed to the standalone application
                // below.
                IdeaRestService.SaveToIMXml(conData, Solid3dExport.GetAppCosinusImConMatrix(), appPath, true, AdvanceSteelCheckBridge.GetResourceString(), null);

				string ideaPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "PrideZa.ConnectionStandalone.exe");

                if (System.IO.File.Exists(ideaPath))
                {
                    using (System.Diagnostics.Process process = new System.Diagnostics.Process())
                    {
                        // Both paths are quoted so that folders with spaces reach the checker as a
                        // single executable name and one argument.
                        string arguments = "\"" + appPath + "\"";
                        ideaPath = "\"" + ideaPath + "\"";

                        ProcessStartInfo psInfo = new ProcessStartInfo(ideaPath, arguments);
                        process.StartInfo = psInfo;
                        process.Start();
                    }
                }
                else
                {
                    Autodesk.AdvanceSteel.CADAccess.AcApplication.ShowAlertDialog("CheckConnection not installed.");
                }
			}
            catch (System.Exception ex)
            {
                Autodesk.AdvanceSteel.CADAccess.AcApplication.ShowAlertDialog("CheckConnection command failed.");
                Autodesk.AdvanceSteel.CADAccess.AcApplication.ShowAlertDialog(ex.StackTrace);
			}
            finally
            {
                transaction.Dispose();
            }
			RestoreConversionSteel.DeleteTemporarySolids();
		}
    }
}
