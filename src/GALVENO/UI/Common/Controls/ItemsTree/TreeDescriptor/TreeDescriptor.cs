using System.Runtime.Serialization;

namespace GALVENO.UI.Common.Controls.ItemsTree.TreeDescriptor
{
	/// <summary>
	/// State of an items tree whose nodes are keyed by <typeparamref name="T"/>, kept with a drawing setup.
	/// </summary>
	[DataContract]
	public class TreeDescriptor<T>
	{
		/// <summary>Key of the group of tree items the selection belongs to.</summary>
		[DataMember]
		public T GroupIdentifier { get; set; }
	}
}
