using System;
using System.IO;
using SyneLin.ConnectionHelper;
using Xunit;

namespace Tests.ConModeler
{
    public class ChangedDirHelperTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "t4dir_" + Guid.NewGuid().ToString("N"));

        public ChangedDirHelperTests() => Directory.CreateDirectory(root);

        public void Dispose() => Directory.Delete(root, true);

        private string Touch(string relative, string text = "x")
        {
            var path = Path.Combine(root, relative);
            File.WriteAllText(path, text);
            return path;
        }

        // connection files and their same-named companions move to PrideZa_<project>/Connections,
        // other files and files of subfolders stay, and the caller's folder follows the files
        [Fact]
        public void ConnectionFilesMoveIntoTheProjectFolder()
        {
            Touch("A.ideacon");
            Touch("A.xml");
            Touch("B.ideacon");
            Touch("C.txt");
            Directory.CreateDirectory(Path.Combine(root, "sub"));
            Touch(Path.Combine("sub", "D.ideacon"));

            string dir = root;
            ChangedDirHelper.ChangeDir(ref dir, "Hall", "ideacon");

            string target = Path.Combine(root, "PrideZa_Hall", "Connections");
            Assert.Equal(target, dir);
            Assert.True(File.Exists(Path.Combine(target, "A.ideacon")));
            Assert.True(File.Exists(Path.Combine(target, "A.xml")));
            Assert.True(File.Exists(Path.Combine(target, "B.ideacon")));
            Assert.False(File.Exists(Path.Combine(root, "A.ideacon")));
            Assert.False(File.Exists(Path.Combine(root, "A.xml")));
            Assert.True(File.Exists(Path.Combine(root, "C.txt")));
            Assert.True(File.Exists(Path.Combine(root, "sub", "D.ideacon")));
        }

        // member files go to Members whatever the case of the extension; other kinds go to the project
        // folder itself; a file already at the target keeps the source where it is, both unchanged
        [Fact]
        public void SubfolderFollowsTheKindAndAnExistingTargetBlocksTheMove()
        {
            Touch("M.IDEASMEM");
            string dir = root;
            ChangedDirHelper.ChangeDir(ref dir, "P", "IDEASMEM");
            Assert.Equal(Path.Combine(root, "PrideZa_P", "Members"), dir);
            Assert.True(File.Exists(Path.Combine(dir, "M.IDEASMEM")));

            Touch("R.rpt");
            dir = root;
            ChangedDirHelper.ChangeDir(ref dir, "P", "rpt");
            Assert.Equal(Path.Combine(root, "PrideZa_P"), dir.TrimEnd(Path.DirectorySeparatorChar));
            Assert.True(File.Exists(Path.Combine(root, "PrideZa_P", "R.rpt")));

            Directory.CreateDirectory(Path.Combine(root, "PrideZa_P", "Connections"));
            File.WriteAllText(Path.Combine(root, "PrideZa_P", "Connections", "K.ideacon"), "old");
            Touch("K.ideacon", "new");
            dir = root;
            ChangedDirHelper.ChangeDir(ref dir, "P", "ideacon");
            Assert.Equal("new", File.ReadAllText(Path.Combine(root, "K.ideacon")));
            Assert.Equal("old", File.ReadAllText(Path.Combine(dir, "K.ideacon")));
        }
    }
}
