namespace PrideZa.License.Tools
{
	/// <summary>The features requested in the V1 licence configuration file.</summary>
	public class Modules
	{
		public bool CEx { get; set; }

		public bool CEn { get; set; }

		public bool SEx { get; set; }

		public bool SEn { get; set; }

		public bool PEx { get; set; }

		public bool PEn { get; set; }

		public bool Deve { get; set; }

		public bool Trial { get; set; }

		public bool Edu { get; set; }
	}
}
