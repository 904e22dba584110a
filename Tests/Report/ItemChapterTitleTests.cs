using System.Threading;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Sections;
using Xunit;

namespace Tests.Report
{
    public class ItemChapterTitleTests
    {
        private sealed class Texts : IConnectionChecksResourceProvider
        {
            public string GetString(string key) => key;
        }

        // the section encodes its heading itself, so the chapter header writer must not encode it again
        [Fact]
        public void HeadingIsEncodedOnce()
        {
            string html = new ItemChapterTitle(new Texts(), "A&B").BuildAsync(CancellationToken.None).Result;
            Assert.Contains(">ProjectItem A&amp;B</h1>", html);
        }
    }
}
