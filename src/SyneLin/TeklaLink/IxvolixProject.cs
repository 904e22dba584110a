/*
 * Stores a selection of Tekla beams and connection parts, plus a design code and a connection
 * point, as UTF-8 XML files with the selection extension, and reads them back. CreateProjectFile
 * and Save both turn model objects into an IxvolixProject of Identifiers through CreateProject,
 * then serialize it and overwrite any existing file. Save numbers new files by scanning existing
 * ones through GetMaxIndex, which deserializes each file with ReadProjectFromFile.
 * ReadSelectionFiles loads a whole folder into a dictionary keyed by index and skips files that
 * fail to load.
 */
namespace SyneLin.TeklaLink
{
    using PrideZa.ConProjectManager;
    using PrideZa.Tekla;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml.Serialization;
    using Tekla.Structures;
    using Tekla.Structures.Geometry3d;
    using Tekla.Structures.Model;
    using Tekla.Structures.Model.UI;
    using PointClass = Tekla.Structures.Geometry3d.Point;

    /// <summary>
    /// XML-serializable wrapper that carries an IxvolixProject as the selection descriptor of a
    /// SelectionProject.
    /// </summary>
    [Serializable]
    public partial class TeklaProjectSelection : SelectionProject
    {
        public TeklaProjectSelection() : base()
        {
        }

        public IxvolixProject SelectionDescriptor { get; set; }
    }

    /// <summary>
    /// Serialized record of one selection. XmlSerializer needs the public parameterless constructor
    /// and the public read-write properties. Beams and Parts hold Identifiers rather than live
    /// model objects, so the file can be reloaded later and resolved against a model.
    /// </summary>
    [Serializable]
    public class IxvolixProject
    {
        public IxvolixProject()
        {
        }

        public string Description { get; set; }

        public string TeklaProjectFileName { get; set; }

        public int DesignCode { get; set; }

        public PointClass ConnectionPoint { get; set; }

        public List<Identifier> Beams { get; set; }

        public List<Identifier> Parts { get; set; }

        /// <summary>
        /// Number of the selection: Save sets it, and GetMaxIndex reads it to pick the next number.
        /// CreateProject leaves it at 0.
        /// </summary>
        public int Id { get; set; }
    }

    public static class IxvolixProjectFactory
    {
        /// <summary>
        /// Extension without the dot. It is used both to name generated files and as the search
        /// pattern *.selection when scanning folders.
        /// </summary>
        const string extension = "selection";

        public static void CreateProjectFile(int designCode, PointClass connectionPoint, IList<Beam> selectedBeams, IList<Part> connectionParts, string teklaProject, string fullFileName)
        {
            // Only the bare name is kept, e.g. models/Frame.db gives Frame.
            string pureTeklaProjectName = System.IO.Path.GetFileNameWithoutExtension(teklaProject);
            IxvolixProject ixvolixProject = CreateProject(designCode, connectionPoint, selectedBeams, connectionParts, pureTeklaProjectName);

            string DicName = System.IO.Path.GetDirectoryName(fullFileName);
            // The folder is created first because FileStream with FileMode.Create fails when the
            // directory does not exist. An existing file at the same name is overwritten.
            if (!Directory.Exists(DicName))
            {
                DirectoryInfo di = Directory.CreateDirectory(DicName);
            }

            // Disposing the StreamWriter also disposes the FileStream it wraps, so the finally
            // block releases the file even if serialization throws.
            var sw = new StreamWriter(new FileStream(fullFileName, FileMode.Create, FileAccess.Write), new UTF8Encoding());
            try
            {
                var serializer = new XmlSerializer(typeof(IxvolixProject));
                serializer.Serialize(sw, ixvolixProject);
            }
            finally
            {
                if (sw != null) sw.Dispose();
            }
        }

        public static void Save(SelectedItemsInTS project, string path)
        {
            string fileName;
            // With no path, the file name is generated from the index and resolved against the
            // current directory. With a path, that path itself is used as the full file name.
            if (string.IsNullOrEmpty(path))
            {
                // An index of zero or below means the selection has no number yet. It gets one
                // more than the highest stored Id, e.g. existing Ids 3 and 7 give 8 and the file
                // TS2Idea_8.selection.
                if (project.Index <= 0)
                {
                    project.Index = GetMaxIndex(path) + 1;
                }

                fileName = Path.Combine(path, string.Format("TS2Idea_{0}.{1}", project.Index, extension));
            }
            else
                fileName = path;

            string pureTeklaProjectName = System.IO.Path.GetFileNameWithoutExtension(path);
            IxvolixProject ixvolixProject = CreateProject(project.DesignCode, project.ConnectionPoint, project.Beams, project.Bolts, pureTeklaProjectName);
            // The index is written into the file so that a later GetMaxIndex or ReadSelectionFiles
            // can recover it.
            ixvolixProject.Id = project.Index;

            StreamWriter stream = new StreamWriter(new FileStream(fileName, FileMode.Create, FileAccess.Write), new UTF8Encoding());
            try
            {
                var serializer = new XmlSerializer(typeof(IxvolixProject));
                serializer.Serialize(stream, ixvolixProject);
            }
            finally
            {
                if (stream != null) stream.Dispose();
            }
        }

        /// <summary>
        /// Returns 0 when the folder is missing or holds no readable selection file, so the first
        /// generated index is 1.
        /// </summary>
        private static int GetMaxIndex(string path)
        {
            var folder = string.IsNullOrEmpty(path) ? Directory.GetCurrentDirectory() : path;
            if (!Directory.Exists(folder))
                return 0;

            // Each matching file is fully deserialized. Files that fail to load come back as null
            // and are left out of the maximum.
            var ids = Directory.GetFiles(folder, string.Format("*.{0}", extension))
                .Select(f => ReadProjectFromFile(f))
                .Where(p => p != null)
                .Select(p => p.Id)
                .ToList();
            if (ids.Count == 0)
                return 0;

            return ids.Max();
        }

        public static string GetBeamsIdsString(SelectedItemsInTS project)
        {
            var listIds = new List<string>();
            foreach (var beam in project.Beams)
                listIds.Add(beam.Identifier.ID.ToString());

            // Sorting is on the strings, not the numbers, so IDs 9 and 10 come out as 10 then 9.
            listIds.Sort();
            // The sorted IDs are joined with the resource separator and put into the resource name
            // format, so the same set of beams gives the same name whatever order they were
            // selected in.
            var ids = String.Join(Resources.DEFAULT_SEPARATOR, listIds);
            return String.Format(Resources.AUTO_GEN_MODEL_NAME, ids);
        }

        public static Dictionary<int, SelectedItemsInTS> ReadSelectionFiles(string path)
        {
            Dictionary<int, SelectedItemsInTS> beamsInTS = new Dictionary<int, SelectedItemsInTS>();

            // A missing folder yields an empty dictionary rather than an error.
            if (System.IO.Directory.Exists(path))
            {
                var files = Directory.GetFiles(path, string.Format("*.{0}", extension));
                foreach (var file in files)
                {
                    if(!string.IsNullOrEmpty(file))
                    {
                        try
                        {
                            // These files are read as SelectedItemsInTS, while Save writes
                            // IxvolixProject.
                            var project = (SelectedItemsInTS)new System.Xml.Serialization.XmlSerializer(typeof(SelectedItemsInTS)).Deserialize(File.OpenText(file));
                            // Add throws on a repeated index and the catch drops that file, so the
                            // first file read with a given index wins.
                            beamsInTS.Add(project.Index, project);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            return beamsInTS;
        }

        /// <summary>
        /// Returns null when the file is missing, unreadable or not an IxvolixProject, because every
        /// exception is swallowed.
        /// </summary>
        public static IxvolixProject ReadProjectFromFile(string fullFileName)
        {
            try
            {
                using (FileStream fs = new FileStream(fullFileName, FileMode.Open, FileAccess.Read))
                {
                    using (StreamReader sr = new StreamReader(fs, new UTF8Encoding()))
                    {
                        var elem = new System.Xml.Serialization.XmlSerializer(typeof(IxvolixProject)).Deserialize(sr);
                        fs.Close();
                        return elem as IxvolixProject;
                    }
                }
            }
            catch
            { }

            return null;
        }

        /// <summary>
        /// Maps each beam and each part to its Identifier, keeping input order. Description and Id
        /// are left unset for the caller to fill.
        /// </summary>
        private static IxvolixProject CreateProject(int designCode, PointClass connectionPoint, IList<Beam> selectedBeams, IList<Part> connectionParts, string teklaProject)
        {
            var listBeamsIdentifiers = new List<Identifier>(selectedBeams.Count);
            listBeamsIdentifiers.AddRange(selectedBeams.Select(bm => bm.Identifier));
            var listPartsIdentifiers = new List<Identifier>(selectedBeams.Count);
            listPartsIdentifiers.AddRange(connectionParts.Select<Part, Identifier>((p) => p.Identifier));

            IxvolixProject selection = new IxvolixProject();
            selection.TeklaProjectFileName = teklaProject;
            selection.DesignCode = designCode;
            selection.ConnectionPoint = connectionPoint;
            selection.Beams = listBeamsIdentifiers;
            selection.Parts = listPartsIdentifiers;
            return selection;
        }
    }
}
