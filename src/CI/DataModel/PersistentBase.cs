using System.ComponentModel;

namespace CI.DataModel
{
	/// <summary>
	/// Base of stored model data: raises property change notification and remembers that the data
	/// was changed (Modify) so it is saved.
	/// </summary>
	public abstract class PersistentBase : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>True once the data has been changed.</summary>
		public bool IsModified { get; private set; }

		public void Modify()
		{
			IsModified = true;
		}

		protected void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
