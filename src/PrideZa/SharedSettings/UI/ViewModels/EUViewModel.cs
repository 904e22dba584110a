/*
 * Loads EUData into the property grid each time InitializeCommand runs. The data is fetched from
 * ISettings<EUData>, the grid is cleared, and then it is given the fetched object.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using PrideZa.PropertyGrid;
using PrideZa.PropertyGrid.Presentation;
using PrideZa.SharedSettings.UI.Models;
using PrideZa.SharedSettings.UI.Views;
using MahApps.Metro.Controls.Dialogs;
using System.Threading.Tasks;

namespace PrideZa.SharedSettings.UI.ViewModels
{
    public class EUViewModel : BaseViewModel
    {
        private readonly ISettings<EUData> settings;

        public EUViewModel(IPropertyGrid propertyGrid, ISettings<EUData> settings) : base(propertyGrid)
        {
            this.settings = settings;
        }

        protected override async Task InitializeAsync()
        {
            // The identity selector asks for the whole EUData root and not a single value from it.
            var data = await settings.FetchAsync(root => root);
            // Clearing the grid first means the objects shown come only from this fetch.
            propertyGrid.SetNoObjects();
            propertyGrid.SetObjects(data);
        }

        protected override Task SaveAsync()
        {
            return Task.CompletedTask;
        }
    }
}
