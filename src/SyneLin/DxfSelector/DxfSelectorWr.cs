using SyneLin.Common.UndoRedo;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using Unity;
namespace SyneLin.DxfSelector
{
    /// <summary>
    /// This Wrapper inherits from WrController&lt;DxfSelectorData&gt; to implement the logic 
    /// relating to opening and closing the GUI.    
    /// </summary>
    public class DxfSelectorWr : WrController<DxfSelectorData>, IDxfSelectorWr
    {
        /// <summary>
        /// Registers this instance in the base controller's Context, so anything resolving
        /// IDxfSelectorWr from that container gets this wrapper.
        /// </summary>
        public DxfSelectorWr(IUrService ur)
            : base(ur)
        {
            // Registration of IDxfSelectorWr instance
            Context.RegisterInstance<IDxfSelectorWr>(this);
        }//ctor

        /// <summary>
        /// Adds no handling of its own and passes the input data straight to the base controller.
        /// </summary>
        public override void InitializeData(DxfSelectorData dataInput)
        {
            base.InitializeData(dataInput);
        }
    }
}
