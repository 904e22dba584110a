/*
 * Refreshes the finite-element results data model when display settings change. A dependency
 * property bound to the setup's Element2DSetup lets its change callback attach a PropertyChanged
 * handler. That handler reacts only to IsolinePresentation, refreshing every entity in the results
 * presenter's scene. The DiagramSetup property subscribes to the diagram setup directly and
 * refreshes the whole data collection on label, offset and scale changes. Dispose detaches the
 * diagram handler and clears the binding.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using CI.DataModel;
using CI.GraphicModel;
using CI.Presenter;
using CI.PresenterSetup.Presenter3D;
using CI.PresenterSetup.Setup;
using GALVENO.StructModel;

namespace GALVENO.ServicePresentationManager
{
	public class ResultPresenterObserver : FrameworkElement, IDisposable
	{
		public static readonly DependencyProperty Element2DPresenterSetupProperty = DependencyProperty.Register("Element2DPresenterSetup",
			typeof(Element2DPresenterSetup),
			typeof(ResultPresenterObserver),
			new UIPropertyMetadata(null, Element2DPresenterSetupChanged));

		private IDataModel ResultsDataModel { get; set; }
		private Element2DPresenterSetup element2DPresenterSetup;
		private ResultsDiagramSetup diagramSetup;
		private IModelPresenter resPresenter;
		private bool disposed;

		public ResultPresenterObserver(ResultsPresenterSetup resultPresenterSetup, IModelPresenter feResultPresenter, IDataModel resultsDataModel)
		{
			this.element2DPresenterSetup = resultPresenterSetup.Element2DSetup;
			// This goes through the property rather than the field, so the diagram handler is
			// attached from construction on.
			DiagramSetup = resultPresenterSetup.DiagramSetup;
			this.resPresenter = feResultPresenter;
			ResultsDataModel = resultsDataModel;

			var b = new System.Windows.Data.Binding();
			b.Source = element2DPresenterSetup;

			// The binding has a Source and no Path, so the property takes the setup object as its
			// value and the change callback subscribes to it.
			this.SetBinding(ResultPresenterObserver.Element2DPresenterSetupProperty, b);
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
					UnsubscribeObserver(this.diagramSetup, new PropertyChangedEventHandler(OnDiagramSetupChanged));
					// Clearing the binding lets the property fall back to its null default, so
					// Element2DPresenterSetupChanged runs with a null new value and detaches the
					// element handler.
					BindingOperations.ClearBinding(this, ResultPresenterObserver.Element2DPresenterSetupProperty);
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

		private static void Element2DPresenterSetupChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			ResultPresenterObserver presenterObserver = sender as ResultPresenterObserver;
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

			// This is the one property name the analysis observer skips on the same shared setup,
			// so each setting change is handled by exactly one of the two observers.
			if (arg.PropertyName == "IsolinePresentation")
			{
				foreach (var ent in (resPresenter as PresenterBase).GetPresenterManager().GetScene().GetEntity())
					ResultsDataModel.UpdateDataElement(ent.Item1.DataElement as IModelItem);

				ResultsDataModel.Notify();
			}

		}

		public ResultsDiagramSetup DiagramSetup
		{
			get { return diagramSetup; }
			set
			{

				// Assigning the same instance again is ignored. A null value unsubscribes the old
				// setup and attaches nothing, because SubscribeObserver skips objects that are not
				// INotifyPropertyChanged.
				if (diagramSetup != value)
				{
					UnsubscribeObserver(diagramSetup, new PropertyChangedEventHandler(OnDiagramSetupChanged));

					diagramSetup = value;

					SubscribeObserver(diagramSetup, new PropertyChangedEventHandler(OnDiagramSetupChanged));
				}
			}
		}


		private void OnDiagramSetupChanged(object sender, PropertyChangedEventArgs arg)
		{
			if (sender == null)
				return;
			// Any of these three names updates every element in the data collection, not only the
			// scene entities, followed by one Notify.
			if (arg.PropertyName == "ShowLabels" || arg.PropertyName == "Offset" || arg.PropertyName == "Scale")
			{
				ResultsDataModel.UpdateDataElements(ResultsDataModel.DataCollection);
				ResultsDataModel.Notify();
				return;
			}

			// With ShowLabels false a background change triggers no refresh, and property names
			// not listed here are ignored.
			if (arg.PropertyName == "ShowLabelsBackground")
			{
				if (DiagramSetup.ShowLabels)
				{
					ResultsDataModel.UpdateDataElements(ResultsDataModel.DataCollection);
					ResultsDataModel.Notify();
				}
				return;
			}


		}

		private void SubscribeObserver(object observeObject, PropertyChangedEventHandler handler)
		{
			if (observeObject is INotifyPropertyChanged)
			{
				(observeObject as INotifyPropertyChanged).PropertyChanged -= handler;
				(observeObject as INotifyPropertyChanged).PropertyChanged += handler;
			}
		}

		private void UnsubscribeObserver(object observeObject, PropertyChangedEventHandler handler)
		{
			if (observeObject is INotifyPropertyChanged)
				(observeObject as INotifyPropertyChanged).PropertyChanged -= handler;
		}
	}

}
