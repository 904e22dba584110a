/*
 * Pairs a file system watcher with the ConnectionLink it was created for.
 */
using SyneLin.ConnectionLink;
using System.IO;

namespace App.Collections
{
	internal class LinkWatcher : FileSystemWatcher
	{
		internal LinkWatcher(ConnectionLink instance) : base()
		{
			MyLinkInstance = instance;
		}

		/// <summary>
		/// Set only by the constructor.
		/// </summary>
		internal ConnectionLink MyLinkInstance { get; private set; }
	}
}
