using System.Windows;
using MahApps.Metro.Controls;

namespace GALVENO.UI.Common.Dialogs.Metro
{
	/// <summary>Metro-styled window shown as a dialog over its owner, kept out of the taskbar.</summary>
	public class MetroDialogWindow : MetroWindow
	{
		public MetroDialogWindow()
		{
			WindowStartupLocation = WindowStartupLocation.CenterOwner;
			ShowInTaskbar = false;
		}
	}
}
