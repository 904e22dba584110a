namespace PrideZa.ReportTools.ReportModel
{
	public class ChapterHeader : IChapterHeader
	{
		public string Title { get; set; }

		public int Level { get; set; } = 1;

		public string Bookmark { get; set; }

		public string Culture { get; set; }
	}
}
