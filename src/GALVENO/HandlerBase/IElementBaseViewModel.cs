/*
 * Minimal element view model contract with an editable name, a read-only model and a
 * SetDataToModel method.
 */
using Ci.UI.ViewModel;
using CI.DataModel;

namespace GALVENO.HandlerBase
{
    public interface IElementBaseViewModel
    {        
        string ElementName { get; set; }
        ElementBase Model { get; }
        void SetDataToModel();
    }
}
