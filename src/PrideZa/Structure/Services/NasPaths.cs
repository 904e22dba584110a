using System;
using System.Collections.Generic;

namespace PrideZa.Structure.Services
{
	/// <summary>
	/// Groups the per-position storage folders of each analysis type. Each dictionary maps a
	/// position number to its folder. Every property stays null until assigned, since the
	/// constructor sets nothing.
	/// </summary>
	public class NasPaths
	{
		#region Constructors

		/// <summary>
		/// Leaves all dictionaries null; callers must assign them before reading or adding entries.
		/// </summary>
		public NasPaths() {}

		#endregion

		#region Properties

		/// <summary>
		/// MNA DNS mapping in format position number - NAS directory
		/// </summary>
		public IDictionary<int, String> MnaNasDirectories { get; set;}

		/// <summary>
		/// LBA DNS mapping in format position number - NAS directory
		/// </summary>
		public IDictionary<int, String> LbaNasDirectories { get; set;}

		/// <summary>
		/// GMNIA DNS mapping in format position number - NAS directory
		/// </summary>
		public IDictionary<int, String> GmniaNasDirectories { get; set;}

		/// <summary>
		/// Imported DNS mapping in format position number - NAS directory
		/// </summary>
		public IDictionary<int, String> ImportedNasDirectories { get; set;}

		/// <summary>
		/// Frame LIN mapping in format position number - NAS directory
		/// </summary>
		public IDictionary<int, String> FrameLinNasDirectories { get; set; }

		/// <summary>
		/// Frame NLA mapping in format position number - NAS directory
		/// </summary>
		public IDictionary<int, String> FrameNlaNasDirectories { get; set; }

		/// <summary>
		/// Frame GMNIA mapping in format position number - NAS directory
		/// </summary>
		public IDictionary<int, String> FrameGmniaNasDirectories { get; set; }
		#endregion
	}
}
