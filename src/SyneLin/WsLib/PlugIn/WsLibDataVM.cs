using System;
using System.Collections.Generic;
using Unity;
using SyneLin.Common;

namespace SyneLin.WsLib.PlugIn
{
    /// <summary>
    /// An extendable VM for the WsLib data.
    /// </summary>
    public class WsLibDataLibItemVM : WsLibItemVM
    {
        /// <summary>
        /// An action that is invoked after an actual data in the visual layer (VM) has changed.
        /// </summary>
        private Action<LibItemData> myOnResult;

        /// <summary>
        /// This creates a new instance of an WsLibDataLibItemVM object associated with a library project and application.
        /// </summary>
        public WsLibDataLibItemVM(IDalLibModel dal, Guid id, IDictionary<int, IUnitData> units, Action<LibItemData> onResult = null) : 
            base(dal, DataSerializer<SyneLin.WsLib.GuidParam>.WriteBIN(new SyneLin.WsLib.GuidParam() { Value = id }), units)
        {
            // The base gets the id as a binary-serialized GuidParam rather than a raw Guid.
            // Drawing starts switched off.
            myIsDrawing = false;
            myOnResult = onResult;
        }

        /// <summary>
        /// A setter of an action that is invoked after an actual data in the visual layer (VM) has changed.
        /// </summary>
        /// <param name="callback">An actual action.</param>
        public void SetCallbackChangedData(Action<LibItemData> callback)
        {
            // This replaces any action given to the constructor; passing null stops change
            // notifications.
            myOnResult = callback;
        }

        /// <summary>
        /// A method that is invoked after an actual data in the visual layer (VM) has changed.
        /// </summary>
        /// <param name="newData">An actual data.</param>
        public override void OnChangedActualData(LibItemData newData)
        {
            // With no action set, changed data is not reported anywhere.
            if (myOnResult != null)
                myOnResult(newData);
        }
    }

    /// <summary>
    /// An extendable VM for the WsLib data.
    /// </summary>
    public class WsLibDataVM<T> : BaseWsLibDataVM<T, WsLibDataLibItemVM> where T : WsLibData, new()
    {
        /// <summary>
        /// This attribute tells Unity to use this constructor when it resolves the VM, so the
        /// container is passed in.
        /// </summary>
        [InjectionConstructor()]
        public WsLibDataVM(IUnityContainer container) : base(container)  { }
    }
}
