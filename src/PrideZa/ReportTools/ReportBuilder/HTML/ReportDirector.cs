namespace PrideZa.ReportTools.ReportBuilder.HTML
{
	/// <summary>Writes the standard beginning and end of an HTML report through its builder.</summary>
	public class ReportDirector
	{
		private readonly HtmlReportBuilder builder;

		public ReportDirector(HtmlReportBuilder builder)
		{
			this.builder = builder;
		}

		/// <summary>The document head with the styles and scripts (KaTeX) and the opening of the body.</summary>
		public void BuildIntroWithKatex() => builder.AddDocumentBegin();

		/// <summary>The script that renders the KaTeX formulas of the body, then the end of the document.</summary>
		public void BuildEndWithKatex()
		{
			builder.AddHtmlString("<script>if (window.renderMathInElement) { renderMathInElement(document.body, { delimiters: [ { left: '\\\\[', right: '\\\\]', display: true }, { left: '\\\\(', right: '\\\\)', display: false } ] }); }</script>");
			builder.AddDocumentEnd();
		}
	}
}
