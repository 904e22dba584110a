// Stands in for the AutoCAD API's application and documents (host program's API, not rebuilt).
// One in-memory drawing is open; a test can name it, fill its database and read the alerts shown.
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
        /// <summary>The alert texts shown so far.</summary>
        public static List<string> Alerts { get; } = new List<string>();
        public static int ScreenUpdates { get; private set; }
        /// <summary>The running program's version.</summary>
        public static Version Version { get; set; } = new Version(24, 0);
        public static void ShowAlertDialog(string message) => Alerts.Add(message);
        public static void UpdateScreen() => ScreenUpdates++;
    }

    public class DocumentCollection
    {
        public Document MdiActiveDocument { get; set; } = new Document();
    }

    public class Document
    {
        public string Name { get; set; } = "Drawing1.dwg";
        public Database Database { get; } = new Database();
        public Editor Editor { get; } = new Editor();
        public Window Window { get; } = new Window();
        public DatabaseServices.TransactionManager TransactionManager => Database.TransactionManager;
    }

    /// <summary>The drawing's window.</summary>
    public class Window
    {
        public IntPtr Handle { get; set; }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static DocumentCollection DocumentManager => ApplicationServices.Application.DocumentManager;
    }
}
