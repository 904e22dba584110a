/*
 * Builds a presentation manager that owns three data models, one each for the structure, analysis
 * and finite-element results views, and wires an observer to each. The constructor settles a
 * ResultsPresenterSetup and a StructuralModelPresenterSetup, filling in a missing one from the
 * other's palette and view settings. It then passes everything to InitializeManager, which
 * initializes the base and creates the observers. The Clean methods empty one data model and
 * notify its view.
 */
using System;
using CI.PresenterSetup;
using CI.PresenterSetup.Presenter3D;
using CI.DataModel;
using CI.GraphicModel;
using CI.PresenterSetup.Setup;
using CI.PresenterSetup.Settings;
using GALVENO.Services.Common.ServiceOne.Controller;
using GALVENO.Services.Setup;
using GALVENO.StructModel;
using GALVENO.StructuralModelPresenter.DataModel;
using AnalysisModel;

namespace GALVENO.ServicePresentationManager
{
	public class ServicePresentationManager : PresentationManager
	{
		private ResultsPresenterSetup resultsPresenterSetup;

		/// <summary>
		/// Each manager gets its own three data models, created before the constructor body runs
		/// and then handed to InitializeManager.
		/// </summary>
		private IDataModel structDataModel = new SMPresenterDataModel();
		private IDataModel analysisDataModel = new SMPresenterDataModel();
		private IDataModel feResultsDataModel = new SMPresenterDataModel();

		public ServicePresentationManager(IViewport viewport, IStructuralModel structuralModel, IAnalysisModel analysisModel,
			ResultsPresenterSetup resultsPresenterSetup = null,
			StructuralModelPresenterSetup smpSetup = null)
			: base()
		{
			PresenterSetupClassFactory factory = new PresenterSetupClassFactory(null);
			// There are four cases. With neither setup given, one palette and one view setting are
			// created and shared by both new setups. With only one given, the other is built from
			// its settings. With both given, they are used as they are.
			if (resultsPresenterSetup == null && smpSetup == null)
			{
				IViewSetting viewSetting = factory.CreateViewSetting();
				IPaletteSettingItems palleteSetting = factory.CreatePaletteSetting();
				this.resultsPresenterSetup = new ResultsPresenterSetup(palleteSetting, viewSetting);
				SmpSetup = new StructuralModelPresenterSetup(palleteSetting, viewSetting);
			}
			else
			{
				if (resultsPresenterSetup == null)
				{
					this.resultsPresenterSetup = new ResultsPresenterSetup(smpSetup.PaletteSettings, smpSetup.ViewSettings);
				}
				else
				{
					this.resultsPresenterSetup = resultsPresenterSetup;
				}

				if (smpSetup == null)
				{
					// This branch is reached only when resultsPresenterSetup is non-null, because
					// the both-null case was handled above.
					SmpSetup = new StructuralModelPresenterSetup(resultsPresenterSetup.Element2DSetup.PaletteSettings, resultsPresenterSetup.Element2DSetup.ViewSettings);
				}
				else
				{
					SmpSetup = smpSetup;
				}
			}


			this.InitializeManager(structDataModel, analysisDataModel, feResultsDataModel, viewport, structuralModel, analysisModel, this.resultsPresenterSetup, SmpSetup);

		}

		protected override void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					// The base is disposed first. Then the three observers detach their handlers,
					// the three data models are disposed, and the structural setup reference is
					// dropped.
					base.Dispose(disposing);
					StructObserver.Dispose();
					ResObserver.Dispose();
					AnalysisObserver.Dispose();
					(StructuralDataModel as IDisposable).Dispose();
					(AnalysisDataModel as IDisposable).Dispose();
					(FEResultsDataModel as IDisposable).Dispose();
					SmpSetup = null;
				}
			}
		}

		public IDataModel StructuralDataModel { get { return structDataModel; } }
		public IDataModel AnalysisDataModel { get { return analysisDataModel; } }
		public IDataModel FEResultsDataModel { get { return feResultsDataModel; } }
		public ResultsPresenterSetup ResultsPresenterSetup { get { return resultsPresenterSetup; } }
		private StructuralPresenterObserver StructObserver { get; set; }
		private ResultPresenterObserver ResObserver { get; set; }
		private AnalysisPresenterObserver AnalysisObserver { get; set; }

		public override void InitializeManager(IDataModel structDataModel, IDataModel analysisDataModel, IDataModel feResultsDataModel, IViewport viewport,
			IStructuralModel structuralModel, IAnalysisModel analysisModel, ResultsPresenterSetup resultsPresenterSetup, StructuralModelPresenterSetup smpSetup)
		{
			// Base initialization runs first, and the observers are built afterwards from the
			// presenters returned by GetStructuralModelPresenter, GetFEResultPresenter and
			// GetAnalysisModelPresenter.
			base.InitializeManager(structDataModel, analysisDataModel, feResultsDataModel, viewport,
				structuralModel, analysisModel, resultsPresenterSetup, smpSetup);
			StructObserver = new StructuralPresenterObserver(structuralModel, structDataModel, this.GetStructuralModelPresenter(), smpSetup);

			// The container storage is set on the element setup before ResultPresenterObserver
			// binds to that setup.
			resultsPresenterSetup.Element2DSetup.ContStorage = structuralModel.ContainerStorage;
			ResObserver = new ResultPresenterObserver(resultsPresenterSetup, this.GetFEResultPresenter(), FEResultsDataModel);

			// The analysis observer watches the same Element2DSetup as the result observer, and
			// the two split its property changes on IsolinePresentation.
			AnalysisObserver = new AnalysisPresenterObserver(smpSetup, resultsPresenterSetup.Element2DSetup, this.GetAnalysisModelPresenter(), AnalysisDataModel);

		}

		public void CleanResultsPresentation()
		{
			// An empty results model is left alone and raises no Notify, whereas the structure and
			// analysis clean methods notify even when their models are empty.
			if (FEResultsDataModel.CountDataElements > 0)
			{
				FEResultsDataModel.RemoveDataElements(FEResultsDataModel.DataCollection);
				FEResultsDataModel.Notify();

			}
		}

		public void CleanStructurePresentation()
		{
			StructuralDataModel.RemoveDataElements(StructuralDataModel.DataCollection);
			StructuralDataModel.Notify();
		}

		public void CleanAnalysisPresentation()
		{
			AnalysisDataModel.RemoveDataElements(AnalysisDataModel.DataCollection);
			AnalysisDataModel.Notify();
		}
	}
}
