/*
 * Closes DiGridView over BeamVM; with an empty constructor and no other members, all behavior
 * comes from the base.
 */
using SyneLin.OpenModel;
using System.Windows;
using FrameModeler.ViewModels;
using FrameModeler.DataProvider;
using SyneLin.WsBase.Controls;
using SyneLin.WsCommon.WpfControls;
using SyneLin.Controls;

namespace FrameModeler.Controls
{
	public class DataGridBeam : DiGridView<BeamVM>
	{
		public DataGridBeam()
		{
		}
	}
}
