/*
 * Code-behind for a Telerik ribbon group whose content is declared in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using SyneLin.WsBaseCore;
using SyneLin.PropertyGrid;
using Telerik.Windows.Controls;

using SyneLin.WsBasicTypes;

namespace SyneLin.DxfSelector
{
	public partial class PartialRibbonGroup : RadRibbonGroup
	{
		public PartialRibbonGroup()
		{
			this.InitializeComponent();
		}
	}
}
