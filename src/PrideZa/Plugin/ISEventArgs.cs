using System;

namespace PrideZa.Plugin
{
	/// <summary>Tells the subscribers of a plugin client that the status of the linked application changed.</summary>
	public class ISEventArgs : EventArgs
	{
		/// <summary>The new status of the application.</summary>
		public AppStatus Status { get; set; }
	}
}
