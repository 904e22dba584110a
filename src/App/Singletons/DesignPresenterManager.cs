/*
 * Maps each model item to a presenter for drawing it, picking the presenter by the item's runtime
 * type and handing every presenter the same setup object given at construction. GetPresenter is
 * the core: a chain of type tests where the first match builds and returns a presenter, and
 * unknown items get null. The manager also owns one scene and one layer, created once and returned
 * unchanged by GetScene and GetLayer. No presenter is stored here, so each GetPresenter call
 * produces its result afresh.
 */
using System;
using CI.Presenter;
using CI.GraphicModel;
using CI.DataModel;

namespace App.Singletons
{
    /// <summary>
    /// A class to manage all the GraphicPresenters.
    /// </summary>
    internal class DesignPresenterManager : IPresenterManager
    {
        /// <summary>
        /// The setup handed to every presenter created by this manager.
        /// </summary>
        private SyneLin.DRDesignPresenter.IDRDesignPresenterSetup m_DesignPresenterSetup;

        /// <summary>
        /// A scene for storing your data elements.
        /// </summary>
        private CI.GraphicModel.IScene3D m_Scene;

        /// <summary>
        /// Held only for leader lines: GetPresenter passes it to their presenter and to no other
        /// branch.
        /// </summary>
        private IViewport m_Viewport;

        /// <summary>
        /// One layer with id 0, named from the resource string lookup, created with the manager and
        /// shared by every model item through GetLayer.
        /// </summary>
        private CI.Presenter.Layer m_Layer = new Layer(0, ResourceStringLookup.GetString(426));

        /// <summary>
        /// Both arguments are stored as given with no null check; a null setup only surfaces later
        /// inside the presenters that receive it.
        /// </summary>
        public DesignPresenterManager(SyneLin.DRDesignPresenter.IDRDesignPresenterSetup designPresenterSetup, IViewport viewport)
        {
            this.m_DesignPresenterSetup = designPresenterSetup;
            // Each manager builds its own empty scene here, so two managers never share a scene.
            this.m_Scene = new Scene3D();
            this.m_Viewport = viewport;
        }

        public void AddPresenter(Type type, Lazy<IPresenter> presenter)
        {
            throw InstanceHolder1292.Create();
        }

        /// <summary>
        /// This method is used to get the presenter based on the type of the IModelItem.
        /// </summary>
        /// <param name="dataElement">The model item.</param>
        /// <returns>The presenter instance.</returns>
        public IPresenter GetPresenter(IModelItem dataElement)
        {
            // The tests run top to bottom and return at the first match, so an item that passes
            // more than one test gets the presenter of the earliest one; reordering the branches
            // can change which presenter an item receives. A null item fails every `is` test and
            // every `as` check and ends at the final return of null.
            if (dataElement is SyneLin.DRDesignPresenter.Member1DVM_Base)
            {
                return new Member1DPresenter(this.m_DesignPresenterSetup, dataElement as SyneLin.DRDesignPresenter.Member1DVM_Base);
            }
            if (dataElement is SyneLin.DRDesign.Wall2D)
            {
                return Wall2DPresenter.Create(this.m_DesignPresenterSetup, dataElement as SyneLin.DRDesign.Wall2D);
            }
            if (dataElement is SyneLin.DRDesign.SweptSolid3DConstant)
            {
                return SingletonHolder0042.Create(this.m_DesignPresenterSetup, dataElement as SyneLin.DRDesign.SweptSolid3DConstant);
            }
            
            if(dataElement is SyneLin.DRDesignPresenter.WallsInMember1DVM_Base)
            {
                return SelfHolder1252.Create(this.m_DesignPresenterSetup, dataElement as SyneLin.DRDesignPresenter.WallsInMember1DVM_Base);
            }

            if (dataElement is SyneLin.DRDesignPresenter.ReinforcementVM)
            {
                return StaticHolder039.Create(this.m_DesignPresenterSetup, dataElement as SyneLin.DRDesignPresenter.ReinforcementVM);
            }
            if (dataElement is SyneLin.DRDesignPresenter.TendonVM)
            {
                return TendonPresenter.Create(this.m_DesignPresenterSetup, dataElement as SyneLin.DRDesignPresenter.TendonVM);
            }
            if (dataElement is SyneLin.DRDesignPresenter.VelsaDex.ObjectsVM.TensorGroupVM)
            {
                return new TensorGroupPresenter(this.m_DesignPresenterSetup, dataElement as SyneLin.DRDesignPresenter.VelsaDex.ObjectsVM.TensorGroupVM);
            }
            if (dataElement is SyneLin.DRDesignPresenter.BearingPlateVM)
            {
                return SelfHolder0192.Create(this.m_DesignPresenterSetup, dataElement as SyneLin.DRDesignPresenter.BearingPlateVM);
            }
            // Because BearingPlateVM is tested first, an item that is both a BearingPlateVM and a
            // BearingPlateVM3D is drawn by the presenter above, not by this one.
            if (dataElement is SyneLin.DRDesignPresenter.BearingPlateVM3D)
            {
                return SharedInstanceHolder129.Create(this.m_DesignPresenterSetup, dataElement as SyneLin.DRDesignPresenter.BearingPlateVM3D);
            }
            if (dataElement is SyneLin.DRDesignPresenter.FixingDeviceVM)
            {
                return InstanceHolder0048.Create(this.m_DesignPresenterSetup, dataElement as SyneLin.DRDesignPresenter.FixingDeviceVM);
            }
            if (dataElement is SyneLin.DRDesignPresenter.PointSupportVM)
            {
                return DefaultHolder055.Create(this.m_DesignPresenterSetup, dataElement as SyneLin.DRDesignPresenter.PointSupportVM);
            }
            if (dataElement is SyneLin.DRDesignPresenter.LineSupportVM)
            {
                return SingletonHolder029.Create(this.m_DesignPresenterSetup, dataElement as SyneLin.DRDesignPresenter.LineSupportVM);
            }
            if (dataElement is SyneLin.DRDesignPresenter.InternalForceVM)
            {
                return InstanceHolder0505.Create(this.m_DesignPresenterSetup, dataElement as SyneLin.DRDesignPresenter.InternalForceVM);
            }
            if (dataElement is SyneLin.DRDesignPresenter.LoadInLineVM)
            {
                // Load branches differ from the rest: the presenter is created, then configured by
                // one or two helper calls fed with values taken from the same view model, and only
                // then returned, so callers always get a presenter that has already had these
                // calls made.
                SyneLin.DRDesignPresenter.LineLoadPresenter lineLoad = InstanceHolder1053.Create(this.m_DesignPresenterSetup, dataElement as SyneLin.DRDesignPresenter.LoadInLineVM);
                SharedInstanceHolder019.Invoke(lineLoad, SingletonHolder0913.Invoke(dataElement as SyneLin.DRDesignPresenter.LoadInLineVM));
                return lineLoad;
            }
            if (dataElement is SyneLin.DRDesignPresenter.LoadInLineVM3D)
            {
                SyneLin.DRDesignPresenter.LineLoadPresenter3D lineLoad3D = SelfHolder110.Create(this.m_DesignPresenterSetup, dataElement as SyneLin.DRDesignPresenter.LoadInLineVM3D);
                LineLoad3DBinder.Invoke(lineLoad3D, SingletonHolder0036.Invoke(dataElement as SyneLin.DRDesignPresenter.LoadInLineVM3D));
                
                return lineLoad3D;
            }
            if (dataElement is SyneLin.DRDesignPresenter.LoadInLineVMSurface)
            {
                SyneLin.DRDesignPresenter.SurfaceLoadPresenter surfaceLoad = DefaultHolder048.Create(this.m_DesignPresenterSetup, dataElement as SyneLin.DRDesignPresenter.LoadInLineVMSurface);
                SurfaceLoadBinder.Invoke(surfaceLoad, SingletonHolder0913.Invoke(dataElement as SyneLin.DRDesignPresenter.LoadInLineVMSurface));

                return surfaceLoad;
            }
            if (dataElement is SyneLin.DRDesignPresenter.LoadInPointVM)
            {
                // Point loads get two follow-up calls on the presenter, in this order, each fed by
                // a different helper reading the view model.
                SyneLin.DRDesignPresenter.PointLoadPresenter pointLoad = InstanceHolder0513.Create(this.m_DesignPresenterSetup, dataElement as SyneLin.DRDesignPresenter.LoadInPointVM);
                PointLoadBinder.Invoke(pointLoad, SingletonHolder0516.Invoke(dataElement as SyneLin.DRDesignPresenter.LoadInPointVM));
                InstanceHolder0728.Invoke(pointLoad, SingletonHolder01.Invoke(dataElement as SyneLin.DRDesignPresenter.LoadInPointVM));

                return pointLoad;
            }
            if (dataElement is SyneLin.DRDesignPresenter.LoadInPointVM3D)
            {
                // The 3D point load mirrors the 2D branch above, with its own two helpers and
                // binder calls.
                SyneLin.DRDesignPresenter.PointLoadPresenter3D pointLoad3D = InstanceHolder0957.Create(this.m_DesignPresenterSetup, dataElement as SyneLin.DRDesignPresenter.LoadInPointVM3D);
                PointLoad3DBinder.Invoke(pointLoad3D, SharedInstanceHolder080.Invoke(dataElement as SyneLin.DRDesignPresenter.LoadInPointVM3D));
                InstanceHolder1395.Invoke(pointLoad3D, StaticHolder128.Invoke(dataElement as SyneLin.DRDesignPresenter.LoadInPointVM3D));


                return pointLoad3D;
            }
            if (dataElement is SyneLin.Presentation.Scene3D.DimLineLinearVM)
            {
                return DimLineLinearPresenter.Create(this.m_DesignPresenterSetup, dataElement as SyneLin.Presentation.Scene3D.DimLineLinearVM);
            }
            if (dataElement is SyneLin.DRDesignPresenter.DimLineAngularVM)
            {
                return InstanceHolder1075.Create(this.m_DesignPresenterSetup, dataElement as SyneLin.DRDesignPresenter.DimLineAngularVM);
            }
            // AuxiliaryLineVMLoads is tested ahead of AuxiliaryLineVM so such items reach this
            // branch first. The constructor gets the item twice, once cast to AuxiliaryLineVM and
            // once to AuxiliaryLineVMLoads; the first cast yields null unless the item is also an
            // AuxiliaryLineVM.
            if (dataElement is SyneLin.DRDesignPresenter.AuxiliaryLineVMLoads)
            {
                return new AuxiliaryLineColorPresenter(this.m_DesignPresenterSetup, dataElement as SyneLin.DRDesignPresenter.AuxiliaryLineVM, dataElement as SyneLin.DRDesignPresenter.AuxiliaryLineVMLoads);
            }
            if (dataElement is SyneLin.DRDesignPresenter.AuxiliaryLineVM)
            {
                return InstanceHolder0827.Create(this.m_DesignPresenterSetup, dataElement as SyneLin.DRDesignPresenter.AuxiliaryLineVM);
            }
            if (dataElement is SyneLin.DRDesignPresenter.PlannarVM)
            {
                return InstanceHolder0922.Create(this.m_DesignPresenterSetup, dataElement as SyneLin.DRDesignPresenter.PlannarVM);
            }
            if (dataElement is SyneLin.DRDesignPresenter.AuxiliaryArrowVM)
            {
                return DefaultHolder092.Create(this.m_DesignPresenterSetup, dataElement as SyneLin.DRDesignPresenter.AuxiliaryArrowVM);
            }
            if (dataElement is SyneLin.DRDesignPresenter.PartiallyLoadedAreaVM)
            {
                return VaultRest.Create(this.m_DesignPresenterSetup, dataElement as SyneLin.DRDesignPresenter.PartiallyLoadedAreaVM);
            }
            if (dataElement is SyneLin.DRDesignPresenter.VelsaDex.ObjectsVM.ReinforcementResultVM)
            {
                return SelfHolder0402.Create(this.m_DesignPresenterSetup, dataElement as SyneLin.DRDesignPresenter.VelsaDex.ObjectsVM.ReinforcementResultVM);
            }
            if (dataElement is SyneLin.DRDesignPresenter.ReactionVM)
            {
                return InstanceHolder093.Create(this.m_DesignPresenterSetup, dataElement as SyneLin.DRDesignPresenter.ReactionVM);
            }
            // From here the pattern switches to `as` plus a null check, which tests and casts in
            // one step. Note the argument order also flips: the view model comes before the setup
            // for these two factories.
            SyneLin.DRDesignPresenter.VelsaDex.ObjectsVM.SurfaceResultsVM s = dataElement as SyneLin.DRDesignPresenter.VelsaDex.ObjectsVM.SurfaceResultsVM;
            if (s != null)
            {
                return InstanceHolder1482.Create(s, m_DesignPresenterSetup);
            }
            SyneLin.DRDesignPresenter.LeaderLineVM leader = dataElement as SyneLin.DRDesignPresenter.LeaderLineVM;
            if (leader != null)
            {
                // The only branch that passes the stored viewport, alongside the view model and
                // setup.
                return InstanceHolder0553.Create(leader, m_Viewport, m_DesignPresenterSetup);
            }

            // Reached for null and for any item whose type matches none of the tests above;
            // callers must handle a null presenter.
            return null;
        }

        /// <summary>
        /// Get the 3D scene. Useful for viewports which use the Presenter library.
        /// </summary>
        /// <returns>The scene.</returns>
        public IScene3D GetScene()
        {
            // Always the scene built in the constructor; this manager adds nothing to it itself.
            return this.m_Scene;
        }

        /// <summary>
        /// This method returns the layer shared by all model items.
        /// </summary>
        /// <param name="dataElement">The model item.</param>
        /// <returns>The layer.</returns>
        public ILayer GetLayer(IModelItem dataElement)
        {
            // The item is ignored, so every model item, including null, is placed on the same
            // layer.
            return this.m_Layer;
        }
    }
}
