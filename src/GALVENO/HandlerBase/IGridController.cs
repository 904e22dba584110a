/*
 * Handler controller for grids. It tracks the active grid item, keeps default items looked up by
 * type, adds items to the view model and collects the elements that match a snap filter.
 */
using Ci.UI.ViewModel;
using CI.DataModel;
using GALVENO.GADrawingEntities;
using CI.GraphicModel;
using System;
using System.Collections.Generic;

namespace GALVENO.HandlerBase
{
    public interface IGridController : IHandlerController
    {
        IModelItem ActiveGridItem { get; }
        HorizonVisibility HorizonVisibilityOption { get; }
        IGADrawingModelFactory GADrawingModelFactory { get; }
        void AddToViewModel(IModelItem element);
        void UpdateDefaultItem(IModelItem element);
        IModelItem GetDefaultItem(Type itemName);
        List<IModelItem> GetSnappableElements(SnapFilter snapFilter);
    }
}
