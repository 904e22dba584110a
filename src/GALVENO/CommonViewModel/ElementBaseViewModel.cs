/*
 * Wraps an ElementBase model for binding and stores the injected container and container storage.
 * It exposes the model's name as ElementName, so reads and writes go straight to the model.
 */
using Ci.UI.ViewModel;
using CI.Common;
using CI.DataModel;
using GALVENO.HandlerBase;
using GALVENO.MainApplicationProject.Service;
using GALVENO.Settings;
using System;
using Unity;

namespace GALVENO.CommonViewModel
{
    public abstract class ElementBaseViewModel : NotifyPropertyChangedImpl, IElementBaseViewModel, ICloneable
    {
        public ElementBaseViewModel(ElementBase model, IUnityContainer unityContainer, IContainerStorage containerStorage)
        {
            Model = model;
            Container = unityContainer;
            ContainerStorage = containerStorage;
        }

        public string ElementName 
        {
            // Passes straight through to the model, and this setter raises no property-changed
            // notification. Accessing it when Model is null throws.
            get => Model.Name;
            set 
            {
                Model.Name = value;
            }
        }

        [NotForAutoCopy]
        public ElementBase Model { get; set; }
        
        public bool ShowGeometryName => false;

        /// <summary>
        /// Inject from constructor.
        /// </summary>
        protected IUnityContainer Container { get; private set; }

        /// <summary>
        /// Inject from constructor.
        /// </summary>
        protected IContainerStorage ContainerStorage { get; private set; }

        /// <summary>
        /// Returns null unless a subclass overrides it, so callers cannot rely on getting a copy
        /// from the base class.
        /// </summary>
        public virtual object Clone()
        {
            return null;
        }

        /// <summary>
        /// Does nothing here; derived types override it to provide their own behaviour.
        /// </summary>
        public virtual void SetDataToModel()
        {

        }
    }
}
