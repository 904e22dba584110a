/*
 * Connects the edit controls of the cell property grid to a redraw callback supplied by the owning
 * control. Committing a text value or clicking a check box asks the owner to refresh its preview.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using GALVENO.UI.ViewModels.Geometry.Primitives;
using GALVENO.UI.Geometry.Primitives;
using GALVENO.UI.Geometry.Dimensions;
using CI.Geometry2D;
using GALVENO.UI.Common;
using CI.SceneDrw2D.Dimensions;


namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Interaction logic for CellOnePropertyControl.xaml
	/// </summary>
	public partial class CellOnePropertyControl : ObjectViewModelControlBase
	{
		Action onRefreshScene;

		public CellOnePropertyControl()
		{
			InitializeComponent();
		}

		internal void RegisterTextBoxes(Action onRefreshScene)
		{
			// The callback stays null until this is called, which is why every handler invokes it
			// with a null check.
			this.onRefreshScene = onRefreshScene;
			this.RegisterTextBoxes(mainGrid);
		}
		/// <summary>
		/// Walks only Grid children and recurses into nested Grids; editable text blocks and check
		/// boxes inside other panel types are not hooked.
		/// </summary>
		private void RegisterTextBoxes(Grid grid)
		{
			foreach (var iter in grid.Children)
			{
				if (iter is EditableTextBlockControl editableText)
				{
					editableText.LostFocus += OnTextBoxLostFocus;
					editableText.KeyDown += OnTextBoxKeyDown;
					continue;
				}
				if (iter is CheckBox checkBox)
				{
					checkBox.Click += OnCheckBoxChanged;
				}
				if (iter is Grid subGrid)
				{
					RegisterTextBoxes(subGrid);
				}
			}
		}

		void OnTextBoxLostFocus(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
			this.onRefreshScene?.Invoke();
		}

		void OnTextBoxKeyDown(object sender, KeyEventArgs e)
		{
			// Only Return commits a value; other keys pass through unhandled.
			if (e.Key == Key.Return)
			{
				e.Handled = true;
				this.onRefreshScene?.Invoke();
			}
		}
		void OnCheckBoxChanged(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
			this.onRefreshScene?.Invoke();
		}
	}
}
