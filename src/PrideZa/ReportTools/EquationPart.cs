namespace PrideZa.ReportTools
{
	/// <summary>The part of a formula block a piece of plain HTML belongs to; written as its CSS class (see <see cref="FormulasBlock.NewPlainHtml(string, bool, EquationPart, string)"/>).</summary>
	public enum EquationPart
	{
		Text,
		PlainText,
		Plain,
		plainLatex,
		Single,
		Whole,
		Equation,
		Left,
		LeftText,
		Right,
		FirstString,
		Second,
		ContinuosBeginning,
		Explanation,
		Explanations,
		Header5,
		SubHeader,
		Sub
	}
}
