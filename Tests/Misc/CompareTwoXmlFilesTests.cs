using System;
using System.IO;
using ElriRio;
using Xunit;

namespace Tests.Misc
{
    // a test file against its check file: leaf values compared element by element, the outcome
    // written to the log
    public class CompareTwoXmlFilesTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "cmpxml_" + Guid.NewGuid().ToString("N"));

        public CompareTwoXmlFilesTests() => Directory.CreateDirectory(root);

        public void Dispose() => Directory.Delete(root, true);

        private string Write(string name, string text)
        {
            var path = Path.Combine(root, name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void ADifferentLeafValueIsReportedAndEqualFilesPass()
        {
            string tst = Write("a.xml", "<r><n>1</n><m>2</m></r>");
            string log = Path.Combine(root, "log.txt");

            var same = new CompareTwoXmlFiles(tst, Write("b.xml", "<r>\n  <n>1</n>\n  <m>2</m>\n</r>"), log);
            same.Run();
            Assert.Equal(CompareResult.OK, same.Result);

            var diff = new CompareTwoXmlFiles(tst, Write("c.xml", "<r><n>1</n><m>3</m></r>"), log);
            diff.Run();
            Assert.Equal(CompareResult.DIFF, diff.Result);
            string text = File.ReadAllText(log);
            Assert.Contains("test OK", text);
            Assert.Contains("test not OK", text);
            Assert.Contains("<m>3</m>", text);
        }

        // every test element matches, but the check file holds one more: the files differ
        [Fact]
        public void ACheckFileWithAnExtraElementIsADifference()
        {
            string log = Path.Combine(root, "log.txt");
            var cmp = new CompareTwoXmlFiles(Write("a.xml", "<r><n>1</n></r>"), Write("b.xml", "<r><n>1</n><p>2</p></r>"), log);
            cmp.Run();

            Assert.Equal(CompareResult.DIFF, cmp.Result);
            Assert.Contains("<p>2</p>", File.ReadAllText(log));
        }
    }
}
