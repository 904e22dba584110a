/*
 * Collects the view, gallery, drawing and check setups, owner window, project path and connection
 * id that one gallery command needs into a single object, filled once by its constructor.
 */
using CI.GraphicModel;
using SyneLin.VelsaDexAdapter;
using SyneLin.OpenModel.Connection;
using SyneLin.PictureGallery;
using System;
using System.Windows;

namespace ConModeler.ConnectionPlugIn.Service.Gallery
{
	internal class AddSnapshotIntoGalleryCommandArg
	{
		/// <summary>
		/// Stores each argument exactly as given, with no null or format checks; the setters are
		/// private and no shown member reassigns them, so values stay fixed afterwards.
		/// </summary>
		public AddSnapshotIntoGalleryCommandArg(IViewport viewport, IGalleryItemPresenter presenter, IPictureGalleryController gallery, ConnectionDrawingSetup drawSetup,
			CheckSetupData checkSetup, string projectPathRoot, Guid connectionID, Window windowOwner)
		{
			this.Viewport = viewport;
			this.Presenter = presenter;
			this.Gallery = gallery;
			this.DrawSetup = drawSetup;
			this.CheckSetup = checkSetup;
			this.WindowOwner = windowOwner;
			this.ProjectPathRoot = projectPathRoot;
			this.ConnectionID = connectionID;
		}

		public IViewport Viewport { get; private set; }

		public IGalleryItemPresenter Presenter { get; private set; }

		public IPictureGalleryController Gallery { get; private set; }

		public ConnectionDrawingSetup DrawSetup { get; private set; }

		public CheckSetupData CheckSetup { get; private set; }

		public Window WindowOwner { get; private set; }

		/// <summary>
		/// Kept as the raw string passed in, without trimming or path normalisation.
		/// </summary>
		public string ProjectPathRoot { get; private set; }

		public Guid ConnectionID { get; private set; }
	}
}
