using CommunityToolkit.Mvvm.ComponentModel;

namespace PrideZa.PropertyGrid.Controls
{
	/// <summary>A control of a grid row that binds its own properties, announcing their changes.</summary>
	[INotifyPropertyChanged]
	public abstract partial class PGControl<T> : StandardPGControl<T>
	{
	}
}
