/*
 * Loads Language settings into the property grid when InitializeCommand runs, in the same way
 * EUViewModel loads EUData: fetch the whole root, clear the grid, then set the fetched object.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using PrideZa.PropertyGrid;
using PrideZa.SharedSettings.UI.Models;
using PrideZa.SharedSettings.UI.Views;
using MahApps.Metro.Controls.Dialogs;
using System.Threading.Tasks;

namespace PrideZa.SharedSettings.UI.ViewModels
{
    public class LanguageViewModel : BaseViewModel
    {
        private readonly ISettings<Language> settings;

        public LanguageViewModel(IPropertyGrid propertyGrid, ISettings<Language> settings) : base(propertyGrid)
        {
            this.settings = settings;
        }

        protected override async Task InitializeAsync()
        {
            // The identity selector returns the whole Language root.
            var data = await settings.FetchAsync(root => root);
            propertyGrid.SetNoObjects();
            propertyGrid.SetObjects(data);
        }

        protected override Task SaveAsync()
        {
            return Task.CompletedTask;
        }
    }
}
