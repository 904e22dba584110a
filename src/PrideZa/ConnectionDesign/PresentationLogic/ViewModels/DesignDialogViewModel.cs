/*
 * Dialog view model that gives the view a 3D scene and a shared model holder, both received from
 * the constructor, plus a load command for the view to invoke.
 */
using System.ComponentModel;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using PrideZa.NotificationBase.Vm;
using System.Threading.Tasks;

namespace PrideZa.ConnectionDesign.PresentationLogic.ViewModels
{
	public class DesignDialogViewModel : BindableBase, IDesignDialogViewModel
	{
		public DesignDialogViewModel(IScene3DViewModel scene3D, ModelHolder modelHolder)
		{
			Scene3D = scene3D;
			ModelHolder = modelHolder;

			// AsyncRelayCommand wraps the task-returning method so the view can bind its load
			// event to an ICommand.
			LoadedCommand = new AsyncRelayCommand(LoadAsync);
		}

		private async Task LoadAsync()
		{
			await Task.CompletedTask;
		}

		public ICommand LoadedCommand { get; }

		public IScene3DViewModel Scene3D { get; set; }

		public ModelHolder ModelHolder { get; set; }
	}

	public interface IDesignDialogViewModel : INotifyPropertyChanged
	{
		ICommand LoadedCommand { get; }

		IScene3DViewModel Scene3D { get; }
	}
}
