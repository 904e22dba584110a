namespace SyneLin.AdvanceSteel
{
	using System;
	using Autodesk.AdvanceSteel.CADAccess;
	using Autodesk.AdvanceSteel.Runtime;
	using Microsoft.Win32;
	using SyneLin.WsLibCssService;
	using Singletons;

	/// <summary>
	/// Class defines command, which is saving .con folder.
	/// </summary>
	public class IdeaConProjCommand
    {
        /// <summary>
        /// Saves the selected connection to a user-chosen .con file with Eurocode as the design
        /// code.
        /// </summary>
        public IdeaConProjCommand()
        {
            // Empty
        }
        /// <summary>
        /// Runs .con folder saving
        /// </summary>
        [Autodesk.AdvanceSteel.Runtime.CommandMethod("TEST_GROUP", "ConProject", "ConProject", Autodesk.AdvanceSteel.Runtime.CommandFlags.Modal | Autodesk.AdvanceSteel.Runtime.CommandFlags.UsePickSet | Autodesk.AdvanceSteel.Runtime.CommandFlags.Redraw)]
        public void Create()
        {
			// The result is not used, so saving goes on whatever the licence check returns.
			bool acceptLicense = LicenseCheck.VerifyLicence();
			Autodesk.AdvanceSteel.CADAccess.Transaction transaction = Autodesk.AdvanceSteel.CADAccess.Transaction.StartTopTransaction();
            try
            {
                // Design code is always Eurocode here; there is no per-code ConProject command.
                AdvanceSteelCheckBridge memberinf = new AdvanceSteelCheckBridge(CodeType.EUROCODE);
                ConModeler.Data.ConDataContract conData = memberinf.CreateContract(false);
                memberinf.Dispose();
				// Returning inside try still disposes the transaction and deletes the temporary
				// solids.
				if (conData == null) return;

                // Configure save file dialog box
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                // Prefix only; the user is expected to complete the name, and .con is appended
                // when no extension is given.
                dlg.FileName = "ConProject_"; // Default file name
                dlg.DefaultExt = ".con"; // Default file extension
                dlg.Filter = "Idea project files (.con)|*.con|All files (*.*)|*.*"; // Filter files by extension

                // Show save file dialog box
                bool? result = dlg.ShowDialog();

                // Process save file dialog box results
                if (result != true) return;

                // Save project
                IdeaRestService.SaveToIMXml(conData, Solid3dExport.GetAppCosinusImConMatrix(), dlg.FileName, true, AdvanceSteelCheckBridge.GetResourceString(), null);
            }
            catch (System.Exception ex)
            {
				System.Windows.MessageBox.Show(ex.Message, "ConProject");
			}
			finally
            {
                transaction.Dispose();
            }
			RestoreConversionSteel.DeleteTemporarySolids();
		}
    }
}
