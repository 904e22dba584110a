/*
 * Runs an interactive export from the open Tekla Structures model: Export passes ExportConnection,
 * which takes a Window, to IdeaWindowTools.OpenDialog and returns its result. Through one Picker
 * the user picks a connection point, then beams, then further connection parts. The selection is
 * packed into a SelectedItemsInTS and written by the injected IProjectStorage. If a file name
 * comes back, the CheckVersion text goes to the clipboard, IdeaConnection.exe may be started on
 * the file and waited for, and ProjectPath is set last.
 */
using SyneLin.OpenModel.Connection;
using PrideZa.Diagnostics;
using PrideZa.Tekla;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using ApplicationException = System.ApplicationException;
using Task = System.Threading.Tasks.Task;

namespace SyneLin.TeklaLink
{
    public class TeklaToIdeaCon : ExportStrategy
    {
        /// <summary>
        /// Copied unchanged into SelectedItemsInTS.DesignCode for the storage to write.
        /// </summary>
        private readonly int designCode;
        /// <summary>
        /// When true, a successful export launches IdeaConnection.exe on the written project and
        /// blocks until it exits.
        /// </summary>
        private readonly bool startIdea;

        /// <summary>
        /// Static so that the static helpers SelectConnectionParts and OpenIdeaConnApp log through
        /// the same logger as instances.
        /// </summary>
        private static IIdeaLogger ideaLogger = PrideZa.Plugin.Logger.Instance.CreateOrAttachLogger("TeklaLink.TeklaToIdeaCon");

        /// <summary>
        /// Set only after a successful write, and when startIdea is true only after the external
        /// application has exited; it keeps its earlier value when an export fails or is cancelled.
        /// </summary>
        public string ProjectPath { get; set; }

        public IProjectStorage ProjectStorage { get; set; }

        public TeklaToIdeaCon(IProjectStorage storage, int designCode, bool startIdea)
        {
            this.designCode = designCode;
            this.startIdea = startIdea;
            ProjectStorage = storage;
        }

        public override bool Export()
        {
            return IdeaWindowTools.OpenDialog(ExportConnection);
        }

        internal static string GetName()
        {
            return TeklaFactory.GetIdeaConnectionPluginTitle();
        }

        private bool ExportConnection(Window window)
        {
            Model model = new Model();
            // Later Tekla calls work on this model, so without a connection the export stops with
            // a UserInfoException before any picking.
            if (!model.GetConnectionStatus())
            {
                throw new UserInfoException("Tekla Structures is not connected to a model");
            }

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
            // If PickObjects throws ApplicationException it is caught here, myEnum stays null and
            // the empty-selection check below throws.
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
                    // Only Beam objects are kept, each Identifier once: picking beams A, A and B
                    // yields [A, B].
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
            List<Part> otherParts = SelectConnectionParts(picker);

            var openInp = new SelectedItemsInTS();
            openInp.DesignCode = designCode;
            openInp.ConnectionPoint = zeroPoint;
            openInp.Beams = beams;
            openInp.Bolts = otherParts;            

            // A null or empty result means nothing was written, and the method returns false
            // without touching the clipboard or starting the application.
            var projFileName = ProjectStorage.WriteProject(window, model, openInp);

            if (string.IsNullOrEmpty(projFileName))
            {
                return false;
            }

            Tools.CopyText2Clipboard(GlobalAppSettings.CheckVersion());

            if (startIdea)
            {
                // Blocks until the external process ends, so ProjectPath is assigned afterwards.
                OpenIdeaConnApp(projFileName);
            }

            ProjectPath = projFileName;

            return true;
        }

        /// <summary>
        /// Runs a second multi-object pick and returns every picked Part, Beam included, in pick
        /// order with duplicates kept and non-Part objects skipped; an ApplicationException from
        /// the pick yields an empty list.
        /// </summary>
        internal static List<Part> SelectConnectionParts(Picker picker)
        {
            ideaLogger.LogDebug("Select Rest Parts by box.");

            ModelObjectEnumerator myEnum2 = null;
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
                while (myEnum2.MoveNext())
                {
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

            return otherParts;
        }

        /// <summary>
        /// Looks for IdeaConnection.exe in the directory of the executing assembly and, if present,
        /// starts it with -m and the quoted file name and waits for it to exit; if the file is
        /// missing the method returns without doing anything.
        /// </summary>
        internal static void OpenIdeaConnApp(string fileName)
        {            
            // Run the external process & wait for it to exit
            var conAppPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "IdeaConnection.exe");

            if (File.Exists(conAppPath))
            {
                using (var proc = new Process())
                {
                    var arguments = $"-m \"{fileName}\"";
                    var startInfo = new ProcessStartInfo(conAppPath, arguments);

                    proc.StartInfo = startInfo;

                    proc.Start();
                    proc.WaitForExit();
                    while (!proc.HasExited)
                    {
                        proc.WaitForExit(500);
                    }
                }
            }
        }
    }
}
