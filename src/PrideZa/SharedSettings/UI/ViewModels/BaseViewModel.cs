/*
 * Base for the settings view models, which connect a property grid to messenger traffic. Filter
 * changes arriving as messages become a single signal string on the grid, and save requests are
 * passed to the subclass's SaveAsync. Loading is left to InitializeAsync, which the view starts
 * through InitializeCommand.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using PrideZa.PropertyGrid;
using PrideZa.PropertyGrid.Presentation;
using PrideZa.SharedSettings.UI.Models;
using System.Linq;
using System.Threading.Tasks;

namespace PrideZa.SharedSettings.UI.ViewModels
{
    public abstract class BaseViewModel : ObservableRecipient,
        IRecipient<PropertyChangedMessage<ItemsFilter>>,
        IRecipient<SaveRequest>
    {
        protected readonly IPropertyGrid propertyGrid;

        protected abstract Task InitializeAsync();
        protected abstract Task SaveAsync();

        public IPropertyGridController PropertyGridController => propertyGrid.Controller;
        public IAsyncRelayCommand InitializeCommand { get; }


        public BaseViewModel(IPropertyGrid propertyGrid)
        {
            // Setting IsActive makes ObservableRecipient register this object for its IRecipient
            // messages, so both Receive methods get messages from construction onward.
            IsActive = true;
            this.propertyGrid = propertyGrid;
            // InitializeAsync is not called here; it runs only when the command is executed.
            InitializeCommand = new AsyncRelayCommand(InitializeAsync);
        }

        public void Receive(PropertyChangedMessage<ItemsFilter> message)
        {
            // Joins the search term and section name with Constants.Delimiter. For example,
            // "steel" and "Mesh" become "steel", the delimiter, then "Mesh". NewValue must not be
            // null.
            propertyGrid.RaiseSignal(string.Join(Constants.Delimiter, message.NewValue.SearchTerm, message.NewValue.SectionName));
        }

        public void Receive(SaveRequest message)
        {
            SaveAsync();
        }
    }
}
