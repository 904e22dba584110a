/*
 * Provides an editor context that carries no connection data: every member returns null except
 * Rounding, which is always e2, so lib commands can be built from it alone.
 */
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Model;
using PrideZa.SharedSettings;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Providers;

namespace PrideZa.DataModel.Connection.Converters.DataModel
{
    public class EmptyContext : IConnectionEditorContext
    {
        public ConnectionDataContract DataWs => null;

        public IConnectionModel ConnectionModel => null;

        public CI.ApplicationSettings.PreDesign.PreferredRounding Rounding => CI.ApplicationSettings.PreDesign.PreferredRounding.e2;

        public ISharedSettingsProvider SharedSettingsProvider => null;

        public ISettings<GeneralSettings> GeneralSettings => null;
    }
}
