using PrideZa.ReportTools.ReportModel;

namespace PrideZa.ReportTools.ReportBuilder
{
	/// <summary>Collects the pieces of a report in the order they are added.</summary>
	public interface IReportBuilder
	{
		void AddChapterHeader(IChapterHeader header);

		/// <summary>A heading of the given level that is not a chapter (not in the table of contents).</summary>
		void AddHeader(int level, string text);

		void AddTable(Table table);

		void AddSimpleTable(SimpleTable table);

		/// <summary>A table of the results of a connection.</summary>
		void AddConnectionResult(SimpleTable table);

		void AddImage(ImageBox image);

		void AddHtml(string html);

		void AddPageBreak();
	}
}
