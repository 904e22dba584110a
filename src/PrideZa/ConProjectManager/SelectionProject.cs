using System;

namespace PrideZa.ConProjectManager
{
	/// <summary>
	/// A saved selection of a host model that a connection project is made from; a host link
	/// derives its own, carrying its selection descriptor.
	/// </summary>
	[Serializable]
	public class SelectionProject
	{
	}
}
