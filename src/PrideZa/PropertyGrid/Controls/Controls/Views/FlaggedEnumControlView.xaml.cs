/*
 * WPF code-behind that loads this container item's content from its paired XAML when constructed.
 */
using System.Windows;
using PrideZa.PropertyGrid.Core.Utils;
using PrideZa.PropertyGrid.Presentation.Controls;

namespace PrideZa.PropertyGrid.Controls.Controls.Views;

public partial class FlaggedEnumControlView : PGContainerItem
{
	public FlaggedEnumControlView() : base()
	{
		// Generated from the XAML; skipping it leaves the view without its declared content.
		this.InitializeComponent();
	}
}
