using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using PrideZa.Connections.Report.Services;
using PrideZa.Public;
using Xunit;

namespace Tests.Report
{
    public class ImageStorageServiceTests
    {
        private sealed class Store : IBlobStorage
        {
            public readonly Dictionary<string, byte[]> Blobs = new Dictionary<string, byte[]>();

            public void Write(Stream content, string contentId)
            {
                var copy = new MemoryStream();
                content.CopyTo(copy);
                Blobs[contentId] = copy.ToArray();
            }
        }

        // a report picture is stored as "name.format" in the folder of its connection, the name the
        // report then links; without a connection it lies at the top; no picture is refused
        [Fact]
        public void PictureIsStoredUnderItsConnection()
        {
            var id = Guid.NewGuid();
            var store = new Store();

            string name = new ImageStorageService(id, store).SaveImage(ImageFormat.Png, new MemoryStream(new byte[] { 1, 2, 3 }), "View1");
            string top = new ImageStorageService(store).SaveImage(ImageFormat.Jpeg, new MemoryStream(new byte[] { 4 }), "Axo");

            Assert.Equal(Path.Combine(id.ToString(), "View1.png"), name);
            Assert.Equal(new byte[] { 1, 2, 3 }, store.Blobs[name]);
            Assert.Equal("Axo.jpeg", top);
            Assert.Equal(new byte[] { 4 }, store.Blobs[top]);
            Assert.Throws<ArgumentNullException>(() => new ImageStorageService(store).SaveImage(ImageFormat.Png, null, "x"));
        }
    }
}
