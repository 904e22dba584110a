/*
 * Exports a picked connection from the open Tekla Structures model to a file chosen by the user.
 * Export repeats the picking steps of TeklaToIdeaCon: a connection point, then beams with
 * duplicates removed by Identifier, then connection parts. A save dialog owned by a hidden helper
 * window supplies the path, and StructTeklaToIxvolixWrapper.ExportProject writes the file from the
 * design code, point, beams, parts and model name.
 */
using SyneLin.OpenModel.Connection;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Windows;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using ApplicationException = System.ApplicationException;
using Task = System.Threading.Tasks.Task;
using Microsoft.Win32;

namespace SyneLin.TeklaLink
{
    public class TeklaToIxvolixProject : ExportStrategy
    {
        private readonly int designCode;

        private IIdeaLogger ideaLogger = PrideZa.Plugin.Logger.Instance.CreateOrAttachLogger("TeklaLink.TeklaToIxvolixProject");

        public TeklaToIxvolixProject(int designCode)
        {
            this.designCode = designCode;
        }

        public override bool Export()
        {
            Model model = new Model();
            // Without a model connection the export stops with a UserInfoException before any
            // picking.
            if (!model.GetConnectionStatus())
            {
                throw new UserInfoException("Tekla Structures is not connected to a model");
            }

            // Only ModelName from this info is used, as the name passed to the exporter.
            ModelInfo modelInfo = model.GetInfo();

            var picker = new Picker();
            
            ideaLogger.LogDebug("Select Sagging picking Connection Point.");
            Tekla.Structures.Geometry3d.Point zeroPoint = picker.PickPoint("Pick connection point");
            if (zeroPoint == null)
            {
                throw new UserInfoException("Let's try another location");
            }

            List<Beam> beams = new List<Beam>();
            ModelObjectEnumerator myEnum = null;
            // An ApplicationException from the pick leaves myEnum null, so the check below throws
            // for an empty selection.
            try
            {
                ideaLogger.LogDebug("Select Beams.");
                myEnum = picker.PickObjects(Picker.PickObjectsEnum.PICK_N_OBJECTS, "Pick beams");
            }
            catch (ApplicationException)
            {
            }

            if (myEnum != null)
            {
                ideaLogger.LogDebug($"Picked {myEnum.GetSize()} objects.");
                // adding objects parts into list
                var set = new HashSet<Identifier>();
                while (myEnum.MoveNext())
                {
                    // Keeps each Beam once by Identifier; other object types are ignored.
                    if (myEnum.Current is Beam beam && !(set.Contains(beam.Identifier)))
                    {                        
                        beams.Add(beam);
                        set.Add(beam.Identifier);
                    }
                }
            }

            if (beams.Count < 1)
            {
                throw new UserInfoException("Nothing selected: Error at least one beam should be picked !!!");
            }
            // Selection of parts forming connection
            ideaLogger.LogDebug("Select Rest Parts by box.");

            ModelObjectEnumerator myEnum2 = null;
            // Here an ApplicationException only leaves the parts list empty; the export continues
            // with the beams alone.
            try
            {
                myEnum2 = picker.PickObjects(Picker.PickObjectsEnum.PICK_N_OBJECTS, "Pick connection parts");
            }
            catch (ApplicationException)
            {
            }

            List<Part> otherParts = new List<Part>();
            if (myEnum2 != null)
            {
                ideaLogger.LogDebug($"Picked {myEnum2.GetSize()} objects.");
                while(myEnum2.MoveNext())
                {
                    // Beam is tested first, but both branches add to the same list, so the result
                    // is every picked Part in pick order.
                    if (myEnum2.Current is Beam b)
                    {
                        otherParts.Add(b);
                    }
                    else if (myEnum2.Current is Part p)
                    {
                        otherParts.Add(p);
                    }
                }
            }

            var dialog = new SaveFileDialog();
            dialog.FileName = Constants.DefaultExportFile;
            dialog.DefaultExt = Constants.IxvolixFileExtension;
            dialog.Filter = Constants.IxvolixTeklaFilter;

            // A borderless, topmost window at the screen origin, kept out of the taskbar, is shown
            // only to own the save dialog and is hidden once the dialog closes.
            Window window = new Window();
            window.Left = 0;
            window.Top = 0;
            window.WindowStyle = WindowStyle.None;
            window.ShowInTaskbar = false;
            window.Focusable = false;
            window.Topmost = true;
            window.Show();
            var dialogResult = dialog.ShowDialog(window);
            window.Hide();

            // ShowDialog returns a nullable bool; a cancel or a null result gives false and the
            // method returns without exporting.
            if (!dialogResult.GetValueOrDefault())
            {
                return false;
            }

            ideaLogger.LogDebug($"Exporting current model to file='{dialog.FileName}'");

            try
            {
                // The chosen path is the output file; the model name is passed alongside the
                // picked geometry.
                StructTeklaToIxvolixWrapper.ExportProject(
                    designCode,
                    zeroPoint,
                    beams,
                    otherParts,
                    modelInfo.ModelName,
                    dialog.FileName);
            }
            catch (Exception ex)
            {
                // A failure is logged, its messages are shown to the user and the full exception
                // text is copied to the clipboard before returning false.
                ideaLogger.LogError("Conversion of Tekla project to an IDEA project failed", ex);
                Tools.Information(ex.GetExceptionMessages(10));
                Tools.CopyText2Clipboard(ex.ToString());
                return false;
            }

            // On success the clipboard receives the CheckVersion text, as after a TeklaToIdeaCon
            // export.
            var checkVersion = Tools.CopyText2Clipboard(GlobalAppSettings.CheckVersion());
            
            return true;
        }
    }
}
