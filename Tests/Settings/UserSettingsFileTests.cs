using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using PrideZa.SharedSettings;
using PrideZa.SharedSettings.Extensions;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Models.Codes.Detail;
using PrideZa.SharedSettings.Providers;
using Xunit;

namespace Tests.Settings
{
    public class UserSettingsFileTests
    {
        private static ServiceProvider Services() => new ServiceCollection()
            .RegisterSharedSettings<GeneralSettings>()
            .RegisterSharedSettings<DetailEN>()
            .RegisterWindowsUserProvider()
            .BuildServiceProvider();

        private static Key KeyOf<TRoot, T>(ServiceProvider services, System.Linq.Expressions.Expression<Func<TRoot, T>> leaf) where TRoot : IRoot, new() =>
            services.GetRequiredService<IKeyBuilder<TRoot>>().BuildKeys(leaf).Single();

        // values of two roots written into the user's file are read back by a new provider, a later
        // write keeps them, and a file that is not JSON fails to read as an import of it does
        [Fact]
        public async Task StoredValuesAreReadBackThroughNewProviders()
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PrideZa", "SharedSettings", "UserSettings.json");
            string saved = File.Exists(path) ? File.ReadAllText(path) : null;
            try
            {
                File.Delete(path);
                using (var services = Services())
                {
                    var values = new SortedDictionary<Key, object>
                    {
                        [KeyOf<GeneralSettings, string>(services, root => root.Customization.Localization.Language)] = "cs-CZ",
                        [KeyOf<GeneralSettings, bool>(services, root => root.Graphics.Scene3d.ModeForIncompatibleGraphicAdapters)] = true,
                    };
                    await services.GetRequiredService<IWriteOnlyProvider>().WriteAsync(values);
                    await services.GetRequiredService<IWriteOnlyProvider>().WriteAsync(new SortedDictionary<Key, object>
                    {
                        [KeyOf<DetailEN, int>(services, root => root.AnalysisAndChecks.NumberOfPrestressingIncrements)] = 7,
                    });
                }

                using (var services = Services())
                {
                    var general = services.GetRequiredService<ISettings<GeneralSettings>>();
                    Assert.Equal("cs-CZ", await general.FetchAsync(root => root.Customization.Localization.Language));
                    Assert.True(await general.FetchAsync(root => root.Graphics.Scene3d.ModeForIncompatibleGraphicAdapters));
                    Assert.Equal(7, await services.GetRequiredService<ISettings<DetailEN>>().FetchAsync(root => root.AnalysisAndChecks.NumberOfPrestressingIncrements));

                    File.WriteAllText(path, "not json");
                    var export = new ExportService<DetailEN>(services.GetRequiredService<IKeyBuilder<DetailEN>>(), services.GetRequiredService<ISerializerService>());
                    await Assert.ThrowsAsync<JsonReaderException>(() => export.ImportAsync("not json", services.GetRequiredService<IWriteOnlyProvider>(), CancellationToken.None));
                    await Assert.ThrowsAsync<JsonReaderException>(() => general.FetchAsync(root => root.Customization.Localization.Language));
                }
            }
            finally
            {
                if (saved == null)
                    File.Delete(path);
                else
                    File.WriteAllText(path, saved);
            }
        }
    }
}
