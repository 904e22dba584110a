/*
 * Closes DiGridView over SettlementVM and declares nothing but an empty constructor, so
 * configuration rests entirely with the base.
 */
using SyneLin.Controls;
using SyneLin.OpenModel;
using System.Windows;
using SyneLin.WsBase;
using SyneLin.WsLibBlock2DData;
using SyneLin.WsBase.Controls;
using Telerik.Windows.Data;
using SyneLin.WsCommon.WpfControls;
using FrameModeler.ViewModels;

namespace FrameModeler.Controls
{
    public class DataGridSettlementsLoad : DiGridView<SettlementVM>
    {


        public DataGridSettlementsLoad()
        {
        }
    }
}
