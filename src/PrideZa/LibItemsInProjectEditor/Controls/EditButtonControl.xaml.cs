/*
 * Edits an EditButtonPropertyValue in a property grid: each state change stores the single value
 * and disables the control when read-only, and the button command passes that stored value to the
 * OpenGcssEditDialog command, writing back any result.
 */
using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.Input;
using PrideZa.LibItemsInProjectEditor;
using PrideZa.PropertyGrid.Controls;
using PrideZa.PropertyGrid.Presentation.Properties;

namespace PrideZa.LibItemsInProjectEditor.Controls
{
	/// <summary>
	/// Interaction logic for EditButtonControl.xaml
	/// </summary>
	public partial class EditButtonControl : StandardPGControl<EditButtonPropertyValue>
	{
		EditButtonPropertyValue _data;

		public EditButtonControl()
		{
			InitializeComponent();
			this.DataContext = this; // because of command binding
		}

		protected override void OnStateChanged(PropertyPresenterState<EditButtonPropertyValue> state)
		{
			base.OnStateChanged(state);
			_data = state.PropertyValue.SingleValue;
			this.IsEnabled = !state.IsReadOnly;
		}

		[RelayCommand]
		public void EditButton()
		{
			// The callback skips a null result, so the stored value is only replaced when the
			// command returns an object.
			InvokeCommand(
				LibItemsInProjectEditorCommands.OpenGcssEditDialog,
				_data,
				(EditButtonPropertyValue r) => { if (r != null) SetValue(r, true, true); }
			);
		}
	}
}
