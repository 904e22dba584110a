using System;
using System.Windows.Controls;
using System.Windows.Threading;

namespace GALVENO.UI.Common.Controls
{
	/// <summary>
	/// Data grid of a shape editor that tells its owner when a value was changed, and when an edit
	/// of several values starts and ends.
	/// </summary>
	public class SimpleGrid : DataGrid
	{
		/// <summary>A cell value was committed to the edited item.</summary>
		public event EventHandler ValueChanged;

		/// <summary>An edit of several values starts: owners hold their updates till MultiEdited.</summary>
#pragma warning disable 67 // no edit of several values in this grid yet
		public event EventHandler MultiEditing;

		/// <summary>An edit of several values ended.</summary>
		public event EventHandler MultiEdited;
#pragma warning restore 67

		protected override void OnCellEditEnding(DataGridCellEditEndingEventArgs e)
		{
			base.OnCellEditEnding(e);
			// the value reaches the item only after this event, so the owner is told afterwards
			if (!e.Cancel && e.EditAction == DataGridEditAction.Commit)
				Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => ValueChanged?.Invoke(this, EventArgs.Empty)));
		}
	}
}
