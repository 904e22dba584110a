using System.Collections.Immutable;
using PrideZa.SMemberModel;
using SyneLin;
using SyneLin.OpenModel.Message;

namespace PrideZa.Store.States
{
	/// <summary>
	/// The state of the application's store. Its parts are replaced, never changed in place, by the
	/// reducers, so a subscriber can tell a changed part by its reference.
	/// </summary>
	public class State : CI.ProjectData.IIdeaApplicationState
	{
		/// <summary>The open project, null while no project is open.</summary>
		public IIdeaProject Project { get; set; }

		/// <summary>The storage of the model of the open project.</summary>
		public ContainerStorageImmutable Storage { get; set; }

		/// <summary>The items selected in the project.</summary>
		public ImmutableList<SelectedItem> SelectedItems { get; set; } = ImmutableList<SelectedItem>.Empty;

		/// <summary>The messages written while the project was opened or imported.</summary>
		public ImmutableList<OpenMessage> ImportMessages { get; set; } = ImmutableList<OpenMessage>.Empty;

		/// <summary>True when the project was opened for reading only.</summary>
		public bool IsReadOnly { get; set; }

		/// <summary>The report settings of the project.</summary>
		public ReportSettingsState ReportSettingsState { get; set; }
	}
}
