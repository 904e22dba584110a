#nullable disable
using GALVENO.UI.Common.Dialogs.Metro;

namespace PrideZa.Connections.Wpf.Views.Dialogs;
/// <summary>
/// Interaction logic for ViewerLinkShareDialog.xaml
/// </summary>
public partial class ViewerLinkShareDialog : MetroDialogWindow
{
	public ViewerLinkShareDialog()
	{
		InitializeComponent();
	}
}
