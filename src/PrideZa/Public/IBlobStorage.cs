using System.IO;

namespace PrideZa.Public
{
	/// <summary>Storage of the named binary contents of a project or a report.</summary>
	public interface IBlobStorage
	{
		/// <summary>Stores the content of <paramref name="content"/> under <paramref name="contentId"/>, replacing what was there.</summary>
		void Write(Stream content, string contentId);
	}
}
