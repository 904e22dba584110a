using System.ComponentModel;

namespace CI.Common
{
	/// <summary>
	/// Base of view models: raises <see cref="PropertyChanged"/> for a named property.
	/// </summary>
	public abstract class NotifyPropertyChangedImpl : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void NotifyPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
