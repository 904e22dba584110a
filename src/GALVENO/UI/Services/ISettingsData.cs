namespace GALVENO.UI.Services
{
	/// <summary>
	/// Settings shown on a settings page: they can be reset to their defaults, written to and read
	/// from a file of the user's choice, stored, or read back from their store (dropping the edits).
	/// </summary>
	public interface ISettingsData
	{
		/// <summary>Sets every setting back to its default value.</summary>
		void Reset();

		/// <summary>Writes the settings to the file <paramref name="fileName"/>.</summary>
		void SaveAs(string fileName);

		/// <summary>Reads the settings from the file <paramref name="fileName"/>.</summary>
		void Load(string fileName);

		/// <summary>Stores the settings where they are kept.</summary>
		void Save();

		/// <summary>Reads the settings again from where they are kept, dropping unsaved changes.</summary>
		void Reload();
	}
}
