namespace PrideZa.ReportTools.ReportModel
{
	/// <summary>The heading of a report chapter.</summary>
	public interface IChapterHeader
	{
		string Title { get; set; }

		/// <summary>Heading level, 1 for the top.</summary>
		int Level { get; set; }

		/// <summary>Anchor the table of contents links to; null for none.</summary>
		string Bookmark { get; set; }

		/// <summary>Culture name of the heading text (e.g. "en-US"); null for the report's.</summary>
		string Culture { get; set; }
	}
}
