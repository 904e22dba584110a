using System.IO;
using SyneLin.LTools;
using SyneLin.WsBase.Utils;
using Xunit;

namespace Tests.Framework
{
    public class WorkingFilesTests
    {
        // a project gets its own working folder under SyneLin/TempWS, named after the project
        // file and the last 12 characters of a new GUID, so two openings never share one
        [Fact]
        public void EachProjectGetsItsOwnWorkingFolder()
        {
            string first = TempDirTools.CreateProjectWorkingDir(@"C:/projects/Bridge A.ideaCon");
            string second = TempDirTools.CreateProjectWorkingDir("Bridge A.ideaCon");
            string unnamed = TempDirTools.CreateProjectWorkingDir();
            try
            {
                Assert.True(Directory.Exists(first));
                Assert.NotEqual(first, second);
                string name = Path.GetFileName(first);
                Assert.StartsWith("Bridge A_", name);
                Assert.Equal("Bridge A_".Length + 12, name.Length);
                Assert.Equal("TempWS", Path.GetFileName(Path.GetDirectoryName(first)));
                Assert.Equal("SyneLin", Path.GetFileName(Path.GetDirectoryName(Path.GetDirectoryName(first))));
                Assert.Equal(36, Path.GetFileName(unnamed).Length);
            }
            finally
            {
                foreach (var dir in new[] { first, second, unnamed })
                    Directory.Delete(dir);
            }
        }

        // a licence message whose dates are missing or unreadable has an open window and is
        // shown; expiry entries that are not "name=date" with a readable date are dropped
        [Fact]
        public void UnreadableDatesLeaveMessagesOpenAndDropExpiryEntries()
        {
            var message = new Message { From = null, To = "soon" };
            message.CalculateValues();
            Assert.True(message.Valid);
            Assert.Null(message.ToDate);

            Assert.Empty(new FeatureExpirationInfo(null).List);
            var info = new FeatureExpirationInfo("f.Steel=someday;Concrete;a=b=c");
            Assert.Empty(info.List);
            Assert.Null(info.GetFloatingFeatureExpirationDate("Steel"));
        }
    }
}
