/*
 * Closes DiGridView over ConstructionStagesVM and adds nothing of its own; the empty constructor
 * leaves all setup to the generic base class.
 */
using FrameModeler.ViewModels;
using SyneLin.OpenModel;
using SyneLin.WsBase.Controls;
using SyneLin.WsCommon.WpfControls;
using System.Windows;
using SyneLin.Controls;
using Telerik.Windows.Controls;
using SyneLin.WsBase;
using FrameModeler.DataProvider;

namespace FrameModeler.Controls
{
	public class DataGridConstructionStages : DiGridView<ConstructionStagesVM>
	{
		public DataGridConstructionStages()
		{
			
		}
	}
}
