using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Prism.Services.Dialogs;

namespace GALVENO.UI.Common.Dialogs.ViewModels
{
	/// <summary>
	/// Base of the view models of dialogs: the title, the least height of the window, the values the
	/// dialog is opened with, and the request to close it with a result.
	/// </summary>
	public abstract class DialogViewModelBase : INotifyPropertyChanged
	{
		private string title;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>Raised with the result when the dialog asks to be closed.</summary>
		public event Action<IDialogResult> RequestClose;

		public string Title
		{
			get => title;
			set => SetProperty(ref title, value);
		}

		public virtual double MinHeight => 0;

		public virtual void OnDialogOpened(IDialogParameters parameters)
		{
		}

		protected virtual void RaiseRequestClose(IDialogResult dialogResult)
		{
			RequestClose?.Invoke(dialogResult);
		}

		protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
		{
			if (EqualityComparer<T>.Default.Equals(storage, value))
			{
				return false;
			}

			storage = value;
			RaisePropertyChanged(propertyName);
			return true;
		}

		protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
