/*
 * Controller contract that also exposes its IDxfSelectorWr wrapper.
 */
using SyneLin.Common.PlugIn;

namespace SyneLin.DxfSelector;

public interface IDxfSelectorVM : IVMController
{
    #region Properties

    IDxfSelectorWr Wrapper { get; }

    #endregion
}
