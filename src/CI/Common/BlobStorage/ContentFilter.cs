using System.Collections.Generic;
using System.Linq;

namespace CI.Common.BlobStorage
{
	/// <summary>
	/// Filter of the content of a blob storage on disc: the name endings (e.g. ".templ.manifest")
	/// of the blobs it takes.
	/// </summary>
	public class ContentFilter
	{
		public ContentFilter(IEnumerable<string> nameEndings)
		{
			NameEndings = nameEndings.ToList();
		}

		public IReadOnlyList<string> NameEndings { get; }
	}
}
