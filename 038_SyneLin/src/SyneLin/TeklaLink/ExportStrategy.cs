namespace SyneLin.TeklaLink
{
	/// <summary>
	/// Strategy interface for TeklaStructures with IDEA.
	/// </summary>
	public abstract class ExportStrategy
	{
		/// <summary>
		/// Export the tekla selection to the PrideZa project.
		/// </summary>
		/// <returns>True if successful.</returns>
		public abstract bool Export();
	}
}
