/*
 * Gathers the new-item wizard's parts, from the design item list and its filters to property
 * entry, adding and the 3D preview. It also offers an async loaded command, a search-box focus
 * command, and downloading and loading flags. It is disposable, so its owner must dispose it.
 */
using System;
using System.Windows.Input;
using PrideZa.Mvvm.Command;

namespace PrideZa.Connections.PresentationLogic.ViewModels.Wizard
{
    public interface INewItemWizardViewModel : IDisposable
    {
        IDesignItemCollectionViewModel DesignItems { get; }

        IGeometryDefinitionsViewModel GeometryDefinitions { get; }

        ICrossSectionsSelectionViewModel CrossSectionsSelection { get; }

        IDesignSetSelectionViewModel DesignSetSelection { get; }

        ISpecifyPropertiesViewModel SpecifyProperties { get; }

        IAddConnectionViewModel AddConnection { get; }

        ISearchBoxViewModel SearchBox { get; }

        IScene3DViewModel Scene3D { get; }

        IAsyncDelegateCommand LoadedCommand { get; }

        ICommand SearchBoxGotGocusCommand { get; }

        bool IsDownloading { get; }

        bool IsLoading { get; }
    }
}
