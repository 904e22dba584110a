/*
 * Moves each top-level file with the given extension, plus every sibling sharing its base name,
 * into a per-project folder and an extension-chosen subfolder, then points the caller's directory
 * there. Files already present at the destination stay at the source.
 */
namespace SyneLin.ConnectionHelper
{
    using System.IO;

    using CI.Common;

    public static class ChangedDirHelper
    {
        public static void ChangeDir(ref string directory, string projectname, string extension)
        {
            // Files are listed before any folders are created, so only top-level files found at
            // entry are moved.
            string[] filesToMove = Directory.GetFiles(directory, "*." + extension, SearchOption.TopDirectoryOnly);

            if (!Directory.Exists(Path.Combine(directory, DefaultFileNames.PrideZaDir + projectname)))
            {
                Directory.CreateDirectory(Path.Combine(directory, DefaultFileNames.PrideZaDir + projectname));
            }

            // Other extensions keep this empty, so files land directly in the project folder; the
            // checks ignore case.
            string subdirectory = string.Empty;

            if (string.Equals(extension, "ideacon", System.StringComparison.OrdinalIgnoreCase))
            {
                subdirectory = DefaultFileNames.ConnectionDir;
            }

            if (string.Equals(extension, "ideasmem", System.StringComparison.OrdinalIgnoreCase))
            {
                subdirectory = DefaultFileNames.SMemberDir;
            }

            if (!Directory.Exists(Path.Combine(directory, DefaultFileNames.PrideZaDir + projectname, subdirectory)))
            {
                Directory.CreateDirectory(Path.Combine(directory, DefaultFileNames.PrideZaDir + projectname, subdirectory));
            }

            foreach (var fileToMove in filesToMove)
            {
                string fileNameWithoutExtension = Path.GetFileNameWithoutExtension((fileToMove));

                // The "name.*" pattern also gathers companions, e.g. b.ideacon brings b.txt.
                var allFiles = Directory.GetFiles(Path.Combine(new[] { directory }), fileNameWithoutExtension + ".*", System.IO.SearchOption.TopDirectoryOnly);
                foreach (string file in allFiles)
                {
                    string fileTemp = Path.GetFileName(file);

                    if (!File.Exists(Path.Combine(directory, DefaultFileNames.PrideZaDir + projectname, subdirectory, fileTemp)))
                    {
                        // Copy then delete acts as a move; if the copy throws, the source remains.
                        System.IO.File.Copy(file, Path.Combine(directory, DefaultFileNames.PrideZaDir + projectname, subdirectory, fileTemp));
                        System.IO.File.Delete(file);
                    }
                }
            }

            // Reassigned through ref so the caller continues in the destination.
            directory = Path.Combine(directory, DefaultFileNames.PrideZaDir + projectname, subdirectory);
        }
    }
}
