using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using PrideZa.AppErrorHandler.Interfaces;
using Prism.Services.Dialogs;
using Redux;

namespace GALVENO.UI.Common.Mvvm
{
	/// <summary>
	/// View model over a Redux store: the derived class says how it follows the state in
	/// SubscribeStoreChangesInternal; SubscribeStoreChanges starts following, Dispose stops it.
	/// </summary>
	public abstract class ReduxViewModelBase<TState> : INotifyPropertyChanged, IDisposable
	{
		protected readonly IStore<TState> store;
		protected readonly IErrorHandler errorHandler;
		protected internal readonly IDialogService dialogService;
		private IDisposable subscription;

		protected ReduxViewModelBase(IStore<TState> store, IErrorHandler errorHandler, IDialogService dialogService)
		{
			this.store = store;
			this.errorHandler = errorHandler;
			this.dialogService = dialogService;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>Starts following the store, ending an earlier subscription.</summary>
		public void SubscribeStoreChanges()
		{
			this.subscription?.Dispose();
			this.subscription = this.SubscribeStoreChangesInternal(this.store);
		}

		public virtual void Dispose()
		{
			this.subscription?.Dispose();
			this.subscription = null;
		}

		protected abstract IDisposable SubscribeStoreChangesInternal(IStore<TState> store);

		protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
		{
			if (EqualityComparer<T>.Default.Equals(field, value))
			{
				return false;
			}

			field = value;
			this.RaisePropertyChanged(propertyName);
			return true;
		}

		protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
