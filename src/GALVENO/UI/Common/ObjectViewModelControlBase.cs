using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Common
{
	/// <summary>
	/// Base of the controls that edit one model object: the object is set in <see cref="Model"/>,
	/// a derived control reacts in <see cref="OnModelChanged"/> and takes or drops its edits in
	/// <see cref="Commit"/> and <see cref="Cancel"/>.
	/// </summary>
	public class ObjectViewModelControlBase : UserControl
	{
		public static readonly DependencyProperty ModelProperty = DependencyProperty.Register(
			nameof(Model), typeof(object), typeof(ObjectViewModelControlBase),
			new PropertyMetadata(null, (d, e) => ((ObjectViewModelControlBase)d).OnModelChanged(e.OldValue, e.NewValue)));

		/// <summary>
		/// The edited object.
		/// </summary>
		public object Model
		{
			get { return GetValue(ModelProperty); }
			set { SetValue(ModelProperty, value); }
		}

		/// <summary>
		/// Called when <see cref="Model"/> changes.
		/// </summary>
		protected virtual void OnModelChanged(object oldValue, object newValue)
		{
		}

		/// <summary>
		/// Takes the edits into the model; true when they were taken. The base control edits nothing
		/// of its own, so there is nothing to refuse.
		/// </summary>
		public virtual bool Commit()
		{
			return true;
		}

		/// <summary>
		/// Drops the edits made since the last commit.
		/// </summary>
		public virtual void Cancel()
		{
		}
	}
}
