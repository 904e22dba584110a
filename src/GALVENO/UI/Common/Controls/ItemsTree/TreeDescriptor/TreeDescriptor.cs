using System.Runtime.Serialization;

namespace GALVENO.UI.Common.Controls.ItemsTree.TreeDescriptor
{
	/// <summary>
	/// State of an items tree whose nodes are keyed by <typeparamref name="T"/>, kept with a drawing setup.
	/// </summary>
	[DataContract]
	public class TreeDescriptor<T>
	{
	}
}
