using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using PrideZa.Diagnostics;
using Xunit;

namespace Tests.Programs
{
    // the host settings edits of the two installer programs (apps/ETABSLinkPluginInstaller and apps/SAP2000LinkPluginInstaller), called
    // in the program's own assembly as its Register/Unregister call them
    public class CSiSettingsManagerTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private static Assembly Program(string name) => Assembly.LoadFrom(Path.GetFullPath(Path.Combine(
            Path.GetDirectoryName(new Uri(typeof(CSiSettingsManagerTests).Assembly.CodeBase).LocalPath), "../../../../apps", name, "bin/Debug/net48", name + ".exe")));

        private static object Manager(Assembly program, string file, string app) =>
            Activator.CreateInstance(program.GetType("CSiLinkPluginInstaller.CSiSettingsManager"), Any, null, new object[] { IdeaDiagnostics.GetLogger("test"), file, app }, null);

        private static object Call(object o, string method, params object[] args) => o.GetType().GetMethod(method).Invoke(o, args);

        private static string Get(object o, string property) => (string)o?.GetType().GetProperty(property).GetValue(o);

        private static string File(params XElement[] settings)
        {
            string path = Path.Combine(Path.GetTempPath(), "csi-" + Guid.NewGuid().ToString("N") + ".settings");
            new XElement("Settings", new XElement("Other", "kept"), settings).Save(path);
            return path;
        }

        // the PlugIn element holds an escaped string array, each string one plugin record (with
        // or without a leading byte order mark); the Idea entry is the one named
        // "Idea" + app + "v1PluginWrapper"; Register swaps it for a new entry and saves, and the
        // saved file reads back with the other plugin and the other settings kept
        [Theory]
        [InlineData("ETABSLinkPluginInstaller", "ETABS")]
        [InlineData("SAP2000LinkPluginInstaller", "SAP2000")]
        public void RegisterReplacesTheIdeaEntryAndKeepsTheRest(string name, string app)
        {
            Assembly program = Program(name);
            string ours = "Idea" + app + "v1PluginWrapper";
            var array = new XElement("ArrayOfString",
                new XElement("string", "\ufeff<PlugIn><m_name>Other</m_name><m_Path>o.dll</m_Path></PlugIn>"),
                new XElement("string", $"<PlugIn><m_name>{ours}</m_name><m_Path>/old/a.dll</m_Path></PlugIn>"));
            string file = File(new XElement("PlugIn", array.ToString()));

            object manager = Manager(program, file, app);
            Assert.Equal(ours, Call(manager, "get_IdeaPluginName"));
            object old = Call(manager, "GetIdeaPlugin");
            Assert.Equal("/old/a.dll", Get(old, "Path"));
            Call(manager, "RemovePlugin", old);
            Call(manager, "AddPlugin", Activator.CreateInstance(program.GetType("CSiLinkPluginInstaller.PlugIn"), ours, "/new/a.dll", "v"));
            Call(manager, "Save");

            object reread = Manager(program, file, app);
            object entry = Call(reread, "GetIdeaPlugin");
            Assert.Equal("/new/a.dll", Get(entry, "Path"));
            Assert.Equal("v", Get(entry, "Text"));
            var all = ((IEnumerable)reread.GetType().GetField("plugIns", Any).GetValue(reread)).Cast<object>().Select(p => Get(p, "Name"));
            Assert.Equal(new[] { "Other", ours }, all);
            Assert.Equal("kept", XDocument.Load(file).Root.Element("Other").Value);
        }

        // a settings file without a PlugIn element has no Idea entry; a save adds the element under
        // the root with the added plugin, and the other settings are kept
        [Theory]
        [InlineData("ETABSLinkPluginInstaller", "ETABS")]
        [InlineData("SAP2000LinkPluginInstaller", "SAP2000")]
        public void WithoutAPlugInElementSaveWritesOne(string name, string app)
        {
            Assembly program = Program(name);
            string ours = "Idea" + app + "v1PluginWrapper";
            string file = File();
            object manager = Manager(program, file, app);
            Assert.Null(Call(manager, "GetIdeaPlugin"));
            Call(manager, "AddPlugin", Activator.CreateInstance(program.GetType("CSiLinkPluginInstaller.PlugIn"), ours, "/a.dll", "v"));
            Call(manager, "Save");

            Assert.Equal("/a.dll", Get(Call(Manager(program, file, app), "GetIdeaPlugin"), "Path"));
            Assert.Equal("kept", XDocument.Load(file).Root.Element("Other").Value);
        }
    }
}
