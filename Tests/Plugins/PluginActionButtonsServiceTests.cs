using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using PrideZa.PluginSystem.PluginList.Descriptors;
using PrideZa.PluginSystem.UseCase;
using Xunit;

namespace Tests.Plugins
{
    public class PluginActionButtonsServiceTests
    {
        // a plugin's buttons, in the order given: an image written "$base64,<data>" is decoded
        // ("AQID" = 000000 010000 001000 000011 = bytes 1, 2, 3), any other image names a file that
        // is read whole; no list gives no buttons
        [Fact]
        public async Task ImagesComeInlineOrFromAFile()
        {
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, new byte[] { 9, 8 });
            IPluginActionButtons service = new PluginActionButtonsService();

            var buttons = await service.GetActionButton(new[]
            {
                new ActionButtonDescriptor("open", "$base64,AQID", "Open", "opens"),
                new ActionButtonDescriptor("run", file, null, null),
            });

            Assert.Equal(new[] { "open", "run" }, new[] { buttons[0].Name, buttons[1].Name });
            Assert.Equal(new byte[] { 1, 2, 3 }, buttons[0].Image);
            Assert.Equal("Open", buttons[0].Text);
            Assert.Equal("opens", buttons[0].Tooltip);
            Assert.Equal(new byte[] { 9, 8 }, buttons[1].Image);
            Assert.Empty(await service.GetActionButton((IEnumerable<ActionButtonDescriptor>)null));
            File.Delete(file);
        }

        // the prefix followed by text that is no base64 is taken as a (relative) file path
        [Fact]
        public async Task BadInlineDataFallsBackToAFilePath()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "btn-" + Guid.NewGuid().ToString("N"))).FullName;
            string cwd = Environment.CurrentDirectory;
            try
            {
                Environment.CurrentDirectory = folder;
                File.WriteAllBytes("$base64,icon.png", new byte[] { 5 });

                var button = await new PluginActionButtonsService().GetActionButton(new ActionButtonDescriptor("x", "$base64,icon.png", null, null));

                Assert.Equal(new byte[] { 5 }, button.Image);
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
                Directory.Delete(folder, true);
            }
        }
    }
}
