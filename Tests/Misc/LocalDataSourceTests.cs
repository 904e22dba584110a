using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.SolutionRepository;
using Xunit;

namespace Tests.Misc
{
    // the predefined connection design library read from a folder: data-sets.json,
    // data-items.json and one <guid>.png picture per design
    public class LocalDataSourceTests
    {
        private static string Folder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ds-" + Guid.NewGuid().ToString("N"))).FullName;

        // both files load into the snapshot, and each picture in the folder is known by its id
        // and read back as its bytes
        [Fact]
        public async Task LibraryFolderLoadsItemsAndPictures()
        {
            string folder = Folder();
            File.WriteAllText(Path.Combine(folder, "data-sets.json"), "[{}]");
            File.WriteAllText(Path.Combine(folder, "data-items.json"), "[{\"Name\":\"End plate\",\"DesignCode\":\"EC\"},{\"Name\":\"Fin plate\"}]");
            Guid picture = Guid.NewGuid();
            File.WriteAllBytes(Path.Combine(folder, picture + ".png"), new byte[] { 1, 2, 3 });

            var source = new LocalDataSource(folder);
            var snapshot = await source.GetDataSnapshotAsync(false);

            Assert.Single(snapshot.DesignSets);
            Assert.Equal(new[] { "End plate", "Fin plate" }, snapshot.DesignItems.Select(i => i.Name));
            Assert.True(source.CanGetPictureFromPredefienedSet(picture));
            Assert.False(source.CanGetPictureFromPredefienedSet(Guid.NewGuid()));
            Assert.Equal(new byte[] { 1, 2, 3 }, await source.GetPictureFromPredefinedSetAsync(picture));
        }

        // without the items file nothing is loaded, not even the sets
        [Fact]
        public async Task MissingItemsFileLeavesTheLibraryEmpty()
        {
            string folder = Folder();
            File.WriteAllText(Path.Combine(folder, "data-sets.json"), "[{}]");

            var snapshot = await new LocalDataSource(folder).GetDataSnapshotAsync(true);

            Assert.Empty(snapshot.DesignSets);
            Assert.Empty(snapshot.DesignItems);
        }

        // a batch reads each id once; a missing picture or an empty file is left out rather
        // than failing the batch, while a single missing picture throws
        [Fact]
        public async Task PictureBatchKeepsOnlyPicturesWithData()
        {
            string folder = Folder();
            Guid full = Guid.NewGuid(), empty = Guid.NewGuid(), missing = Guid.NewGuid();
            File.WriteAllBytes(Path.Combine(folder, full + ".png"), new byte[] { 7 });
            File.WriteAllBytes(Path.Combine(folder, empty + ".png"), new byte[0]);
            var source = new LocalDataSource(folder);

            var pictures = await source.GetPicturesFromPredefinedSetAsync(new[] { full, empty, missing, full }, CancellationToken.None);

            Assert.Equal(new[] { full }, pictures.Keys);
            Assert.Equal(new byte[] { 7 }, pictures[full]);
            Assert.IsType<FileNotFoundException>(Record.Exception(() => { source.GetPictureFromPredefinedSetAsync(missing); }));
        }
    }
}
