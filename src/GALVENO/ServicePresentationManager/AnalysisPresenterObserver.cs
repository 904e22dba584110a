/*
 * Keeps the analysis data model in step with the 2D element display settings while the structural
 * layer is shown. The constructor binds a dependency property to the shared
 * Element2DPresenterSetup, so the property's change callback attaches a PropertyChanged handler.
 * The constructor also hooks the highlighted-members collection. A settings change refreshes every
 * entity in the analysis presenter's scene, while highlight additions and removals touch only the
 * affected items. Each path ends with one Notify on the data model, and Dispose detaches both
 * handlers.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using CI.DataModel;
using CI.GraphicModel;
using CI.Presenter;
using CI.PresenterSetup.Presenter3D;
using GALVENO.StructModel;

namespace GALVENO.ServicePresentationManager
{
	public class AnalysisPresenterObserver : FrameworkElement, IDisposable
	{
		/// <summary>
		/// The value is the setup object itself, and the change callback moves the PropertyChanged
		/// handler from the old setup to the new one.
		/// </summary>
		public static readonly DependencyProperty Element2DPresenterSetupProperty = DependencyProperty.Register("Element2DPresenterSetup",
			typeof(Element2DPresenterSetup),
			typeof(AnalysisPresenterObserver),
			new UIPropertyMetadata(null, Element2DPresenterSetupChanged));

		private IDataModel AnalysisDataModel { get; set; }

		private Element2DPresenterSetup element2DPresenterSetup;

		private IModelPresenter analysisPresenter;
		private bool disposed;
		private StructuralModelPresenterSetup structuralModelPresenterSetup;

		public AnalysisPresenterObserver(StructuralModelPresenterSetup structuralModelPresenterSetup, Element2DPresenterSetup element2DPresenterSetup, IModelPresenter analysisPresenter, IDataModel analysisDataModel)
		{
			this.structuralModelPresenterSetup = structuralModelPresenterSetup;
			this.element2DPresenterSetup = element2DPresenterSetup;
			this.analysisPresenter = analysisPresenter;
			AnalysisDataModel = analysisDataModel;

			// A binding with a Source and no Path yields the source object, so the property
			// changes from its null default to the setup and Element2DPresenterSetupChanged runs.
			var b = new System.Windows.Data.Binding();
			b.Source = element2DPresenterSetup;

			this.SetBinding(AnalysisPresenterObserver.Element2DPresenterSetupProperty, b);

			SetSetupObserver();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					UnsubscribeObserver(this.Element2DPresenterSetup, new PropertyChangedEventHandler(OnElement2DPresenterSetupPropertyChanged));

					element2DPresenterSetup.ViewSettings.HighlitedMembers.CollectionChanged -= HighlightedMembersCollectionChanged;


				}

				disposed = true;
			}
		}




		public Element2DPresenterSetup Element2DPresenterSetup
		{
			get
			{
				return element2DPresenterSetup;
			}
			set
			{
				element2DPresenterSetup = value;
			}
		}

		private void SetSetupObserver()
		{
			var setup = element2DPresenterSetup;
			setup.ViewSettings.HighlitedMembers.CollectionChanged += HighlightedMembersCollectionChanged;
		}

		/// <summary>
		/// Reset, Replace and Move actions pass neither check below and change nothing.
		/// </summary>
		private void HighlightedMembersCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			//only structure mode
			if (structuralModelPresenterSetup.VisibleLayers != VisibleLayers.StructuralModel)
				return;


			// Example: highlighting two members raises Add with two NewItems, so both are cast to
			// IModelItem and updated, then one Notify follows. An item that is not an IModelItem
			// makes Cast throw.
			if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null && e.NewItems.Count > 0)
			{
				AnalysisDataModel.UpdateDataElements(e.NewItems.Cast<IModelItem>().ToList());
				AnalysisDataModel.Notify();
			}

			if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null && e.OldItems.Count > 0)
			{
				// In Highlight visibility, un-highlighted members stay in the model and are only
				// updated; in any other visibility mode they are removed from it.
				if (structuralModelPresenterSetup.VisibilityStructure == VisibilityStructureEnum.Highlight)
				{
					AnalysisDataModel.UpdateDataElements(e.OldItems.Cast<IModelItem>().ToList());
				}
				else
				{
					AnalysisDataModel.RemoveDataElements(e.OldItems.Cast<IModelItem>().ToList());
				}
				AnalysisDataModel.Notify();
			}
		}

		private static void Element2DPresenterSetupChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			AnalysisPresenterObserver presenterObserver = sender as AnalysisPresenterObserver;
			// This is a reference comparison, so assigning the same setup object again leaves the
			// subscriptions untouched.
			if (e.NewValue != e.OldValue)
			{
				presenterObserver.UnsubscribeObserver(e.OldValue, presenterObserver.OnElement2DPresenterSetupPropertyChanged);
				presenterObserver.SubscribeObserver(e.NewValue, presenterObserver.OnElement2DPresenterSetupPropertyChanged);
			}
		}



		private void OnElement2DPresenterSetupPropertyChanged(object sender, PropertyChangedEventArgs arg)
		{
			if (sender == null)
				return;

			// IsolinePresentation is handled by ResultPresenterObserver. Every other property name
			// updates each entity now in the analysis scene, followed by a single Notify.
			if (arg.PropertyName != "IsolinePresentation")
			{
				foreach (Tuple<IDrawEntity, ILayer> ent in (analysisPresenter as PresenterBase).GetPresenterManager().GetScene().GetEntity())
					AnalysisDataModel.UpdateDataElement(ent.Item1.DataElement as IModelItem);

				AnalysisDataModel.Notify();
			}
		}

		private void SubscribeObserver(object observeObject, PropertyChangedEventHandler handler)
		{
			// Removing before adding keeps at most one copy of this handler on the object, and
			// removing a handler that is not attached does nothing.
			if (observeObject is System.ComponentModel.INotifyPropertyChanged)
			{
				(observeObject as System.ComponentModel.INotifyPropertyChanged).PropertyChanged -= handler;
				(observeObject as System.ComponentModel.INotifyPropertyChanged).PropertyChanged += handler;
			}
		}


		private void UnsubscribeObserver(object observeObject, PropertyChangedEventHandler handler)
		{
			if (observeObject is System.ComponentModel.INotifyPropertyChanged)
				(observeObject as System.ComponentModel.INotifyPropertyChanged).PropertyChanged -= handler;
		}
	}
}
