using CI.GraphicModel;
using CI.Presentation2D;
using SyneLin.PictureGallery;
using System;

namespace DRDModeler.DRDPlugIn.Service.Gallery
{
	/// <summary>
	/// Command argument for Add snapshot into the picture gallery, thigs needed for creation of gallery item 
	/// and dialog manipulation
	/// </summary>
	class AddSnapshotIntoGalleryCommandArg
	{
        /// <summary>
        /// Stores every argument as given, with no null checks or copying, so a null viewport,
        /// gallery or owner window surfaces only where the command uses it.
        /// </summary>
        public AddSnapshotIntoGalleryCommandArg(
            IViewport viewport, 
            IGalleryItemPresenter presenter, 
            IPictureGalleryController gallery, 
            DRDDrawingSetup drawSetup, 
            eGallerySceneType sceneType,
            string projectPathRoot,
            Guid dRDesignID,
            System.Windows.Window windowOwner)
        {
            this.Viewport = viewport;
            this.Presenter = presenter;
            this.Gallery = gallery;
            this.DrawSetup = drawSetup;
            // The scene type is kept alongside the draw setup so the gallery item can be created
            // for the matching kind of scene.
            this.GallerySceneType = sceneType;
            this.WindowOwner = windowOwner;
            // The project path root is stored as passed; an empty string is not rejected here.
            this.ProjectPathRoot = projectPathRoot;
            // Guid.Empty is accepted here as well.
            this.DRDesignID = dRDesignID;
        }

        /// <summary>
        /// Viewport for snapshot generation
        /// </summary>
        public IViewport Viewport
        {
            // Setters are private, so every value is fixed once the constructor runs and the
            // argument cannot change while the dialog is open.
            get;
            private set;
        }

        /// <summary>
        /// Current selection presenter
        /// </summary>
        public IGalleryItemPresenter Presenter
        {
            get;
            private set;
        }

        /// <summary>
        /// Picture gallery
        /// </summary>
        public IPictureGalleryController Gallery
        {
            get;
            private set;
        }

        /// <summary>
        /// Draw setup
        /// </summary>
        public DRDDrawingSetup DrawSetup
        {
            get;
            private set;
        }

        /// <summary>
        /// Scene type
        /// </summary>
        public eGallerySceneType GallerySceneType
        {
            get;
            private set;
        }

        /// <summary>
        /// Dialog window owner
        /// </summary>
        public System.Windows.Window WindowOwner
        {
            get;
            private set;
        }

        /// <summary>
        /// Project path root
        /// </summary>
        public string ProjectPathRoot
        {
            get;
            private set;
        }

        /// <summary>
        /// DRDesign ID
        /// </summary>
        public Guid DRDesignID
        {
            get;
            private set;
        }
	}
}
