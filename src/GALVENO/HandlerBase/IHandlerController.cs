using Ci.UI.ViewModel;
using GALVENO.UI.Common.Selection;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Geometry3D.GeometryModel;
using GALVENO.GS_Connection.DrawingEntities;
using CI.GraphicModel;
using GALVENO.UI.CommonUI.DMVisualization;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Unity;

namespace GALVENO.HandlerBase
{
    /// <summary>
    /// Controller base methods and propreties
    /// </summary>
    public interface IHandlerController
    {
        /// <summary>
        /// Gets data from 3dViewport
        /// </summary>
        IViewport Viewport { get; }

        /// <summary>
        /// Gets the window form
        /// </summary>
        Window MainViewWindow { get; }

        /// <summary>
        /// Used in ChangeInfo Method to notify PointViewModel
        /// </summary>
        object PropertyObjectDataContext { get; set; }

        /// <summary>
        /// Gets data element form 3d viewport
        /// </summary>
        UIElement View3DElementHost { get; }

        /// <summary>
        /// Builders and factories for data, geometry and 3D items that handlers share through this
        /// controller.
        /// </summary>
        IModelBuilder ModelBuilder { get; }
        IModelFactory ModelFactory { get; }
        IGeometryModelFactory GeometryModelFactory { get; }
        IGeomItemFactory3D GeomItem3DFactory { get; }

        /// <summary>
        /// Selection controller used to pick entities in the viewport.
        /// </summary>
        ISelectionController SelController { get; }

        /// <summary>
        /// Contain all the controllers in the application
        /// </summary>
        IUnityContainer Container { get; }

        /// <summary>
        /// The 1D member that is currently selected, if there is one.
        /// </summary>
        IModelItem Selected1DMember { get; }

        /// <summary>
        /// Drawing entities picked in the current selection.
        /// </summary>
        List<IDrawEntity> SelectedEntityList { get; }
        /// <summary>
        /// Plane that input points are placed on.
        /// </summary>
        Plane WorkingPlane { get; }
        IDefaultItemContainer DefaultItemsContainer { get; set; }

        // Selection is not correct in all cases. It is not known what is the probability that a particular item will be selected.
        // Therefore, a priority dictionary has been created for each Controller, which gives the given object a probability index 
        // that the user wants to select this particular type
        Dictionary<Type, int> SelectionPriority { get; set; }
        /// <summary>
        /// Object kinds that the snapping of this controller may use.
        /// </summary>
        SnapFilter SnapFilters { get; }

        /// <summary>
        /// Called when a handler finishes executing.
        /// </summary>
        void OnFinishedExecution();
        /// <summary>
        /// These notifications tell the controller about a created, changed or deleted item so that
        /// views stay in step.
        /// </summary>
        void ObjectCreated(IModelItem dataElement);
        void ObjectModified(IModelItem dataElement);
        void ObjectDeleted(IModelItem dataElement);
        /// <summary>
        /// Overload for deleting several items in one call.
        /// </summary>
        void ObjectDeleted(IList<IModelItem> dataElements);
        void NotifyDataModel();
        /// <summary>
        /// Passing false skips the refresh on completion.
        /// </summary>
        void NotifyOnComplete(bool refreshRequired = true);
        /// <summary>
        /// Returns the geometry point that matches the given point.
        /// </summary>
        IPoint3D GetGeometryAtPoint(IPoint3D point);
        void ChangeInfo(IPointOnLine pointOnLine);
        IModelPresenter GetActivePresenter();
        /// <summary>
        /// Returns every entity under the mouse; when objectPriority is true, ordering follows
        /// SelectionPriority.
        /// </summary>
        List<IDrawEntity> GetAllCrossingEntities(Point mouseLocation, bool objectPriority = true);
        /// <summary>
        /// Fills SelectionPriority for this controller; call it before relying on the crossing
        /// entity order.
        /// </summary>
        void SetSelectionPriority();
    }
}
