using SyneLin.WsBase.Controls;

namespace ConModeler.ConnectionPlugIn.View.CHN
{
    /// <summary>
    /// GridEditor for PlateCheckResDataVM.
    /// </summary>
    public class PlateGridEditor : DiGridView<PlateCheckResDataVM>
    {

    }

    /// <summary>
    /// GridEditor for PlateCheckLocalDeformationVM. Binds plate local deformation results rather
    /// than the plate check rows.
    /// </summary>
    public class PlateLdGridEditor : DiGridView<PlateCheckLocalDeformationVM>
    {

    }

    /// <summary>
    /// GridEditor for PlateCheckResDataInfoVM.
    /// </summary>
    public class PlateGridEditorInfo : DiGridView<PlateCheckResDataInfoVM>
    {

    }
}
