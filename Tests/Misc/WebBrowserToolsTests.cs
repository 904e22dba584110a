using System;
using System.IO;
using PrideZa.WebBrowser.Helpers;
using PrideZa.WebBrowser.Html;
using Xunit;

namespace Tests.Misc
{
    public class WebBrowserToolsTests
    {
        // titles in double quotes are stripped from img tags only, in any letter case, and the
        // rest of the tag and other tags keep theirs
        [Fact]
        public void ImgTitlesAreRemoved()
        {
            string html = "<p title=\"p\"><IMG src=\"a.png\" TITLE=\"tip\" alt=\"x\"></p><img title = \"t\" src='b'/>";

            Assert.Equal("<p title=\"p\"><IMG src=\"a.png\" alt=\"x\"></p><img src='b'/>", HtmlHelper.RemoveImgTitleAttributes(html));
        }

        // a file opened elsewhere without sharing is reported locked after the retries; once
        // closed it is free, and the probe leaves it free
        [Fact]
        public void LockedFileIsReported()
        {
            string path = Path.Combine(Path.GetTempPath(), "lock-" + Guid.NewGuid().ToString("N") + ".pdf");
            File.WriteAllText(path, "x");
            var file = new FileInfo(path);

            using (File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                Assert.True(FileTool.IsFileLocked(file));
            }

            Assert.False(FileTool.IsFileLocked(file));
            Assert.False(FileTool.IsFileLocked(file));
        }
    }
}
