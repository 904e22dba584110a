using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;

namespace PrideZa.ReportTools
{
	/// <summary>
	/// Builds one block of a calculation report: headers, equations and explanations as HTML with the formulas as KaTeX
	/// (inline between <c>\(</c> and <c>\)</c>, display between <c>\[</c> and <c>\]</c>). Explanations are collected by
	/// <see cref="AddNewExplanation"/> and written as one list by <see cref="GetExplanations"/>.
	/// </summary>
	public class FormulasBlock
	{
		private readonly StringBuilder html = new StringBuilder();

		private readonly List<string> explanations = new List<string>();

		/// <summary>The formula inline as KaTeX, followed by <paramref name="text"/> when given.</summary>
		public static string KaTeX(string tex, string text = null)
		{
			return "\\(" + WebUtility.HtmlEncode(tex ?? string.Empty) + "\\)" + (string.IsNullOrEmpty(text) ? string.Empty : " " + text);
		}

		private static string DisplayKaTeX(string tex) => "\\[" + WebUtility.HtmlEncode(tex ?? string.Empty) + "\\]";

		public static string ToBold(string text) => $"<b>{text}</b>";

		public static string UlWrapper(string content) => $"<ul>{content}</ul>";

		public static string LiWrapper(string content) => $"<li>{content}</li>";

		/// <summary>The TeX relation for "&lt;", "&lt;=", "&gt;", "&gt;=", "=" or "!=" (a sign KaTeX reads inside HTML).</summary>
		public static string GetHTMLRel(string relation)
		{
			switch (relation?.Trim())
			{
				case "<": return "\\lt";
				case "<=": return "\\le";
				case ">": return "\\gt";
				case ">=": return "\\ge";
				case "!=": return "\\neq";
				default: return relation;
			}
		}

		/// <summary>The value with its unit after the left side, as TeX.</summary>
		private static string Term(string leftSide, string value, string unit)
		{
			var tex = new StringBuilder(leftSide ?? string.Empty);
			if (!string.IsNullOrEmpty(value))
			{
				tex.Append(' ').Append(value);
			}

			if (!string.IsNullOrEmpty(unit))
			{
				tex.Append("\\,\\mathrm{").Append(unit).Append('}');
			}

			return tex.ToString();
		}

		/// <summary>A formula as a list item, followed by <paramref name="where"/> (e.g. "where") when given.</summary>
		public static string GetNewFormula(string formula, string where = null)
		{
			return LiWrapper(KaTeX(formula) + (string.IsNullOrEmpty(where) ? string.Empty : " " + where));
		}

		/// <summary>
		/// A list item "left value unit separator explanation"; with <paramref name="where"/> the text follows it (it leads a sub-list).
		/// <paramref name="isForRightSide"/> puts the explanation before the formula; <paramref name="handleUI"/> writes the explanation as a block of its own.
		/// </summary>
		public static string GetNewExplanation(string leftSide, string value, string unit, string explanation, string where = null, string separator = " ", bool isForRightSide = false, bool handleUI = false)
		{
			var formula = KaTeX(Term(leftSide, value, unit));
			var text = handleUI ? $"<div>{explanation}</div>" : explanation ?? string.Empty;
			var item = isForRightSide ? text + separator + formula : formula + separator + text;
			return LiWrapper(item + (string.IsNullOrEmpty(where) ? string.Empty : " " + where));
		}

		/// <summary>As <see cref="GetNewExplanation"/>, with the limit <paramref name="constraint"/> (TeX, e.g. "\le 6 t") after the value.</summary>
		public static string GetNewConstrainedExplanation(string leftSide, string value, string unit, string constraint, string explanation, string where = null, string separator = " ")
		{
			var formula = KaTeX(Term(leftSide, value, unit) + " " + constraint);
			return LiWrapper(formula + separator + explanation + (string.IsNullOrEmpty(where) ? string.Empty : " " + where));
		}

		public void NewHeader(string title, string reference = null)
		{
			html.Append("<h5>").Append(title);
			if (!string.IsNullOrEmpty(reference))
			{
				html.Append(" <span class=\"code-reference\">(").Append(reference).Append(")</span>");
			}

			html.AppendLine("</h5>");
		}

		public void NewBlankLine(int count = 1)
		{
			for (var i = 0; i < count; i++)
			{
				html.AppendLine(ProtocolHelpers.NewLine);
			}
		}

		public void NewSimpleNote(string note) => html.AppendLine($"<p class=\"note\">{note}</p>");

		/// <summary>
		/// Plain HTML in the element <paramref name="htmlTag"/> with the class of its <paramref name="equationPart"/>; <paramref name="blockEquation"/> writes it as a
		/// block of its own (a paragraph) rather than in the current line, <paramref name="asNote"/> as a note, <paramref name="isProblemStatementOrSolutionTitle"/> in bold.
		/// </summary>
		public void NewPlainHtml(string content, bool blockEquation = false, EquationPart equationPart = EquationPart.Text, string htmlTag = "div", bool asNote = false, bool isProblemStatementOrSolutionTitle = false, string span = null)
		{
			var tag = span ?? htmlTag ?? "div";
			var cssClass = asNote ? "note" : equationPart.ToString();
			var text = isProblemStatementOrSolutionTitle ? ToBold(content) : content;
			html.Append(blockEquation ? "<p>" : string.Empty).Append($"<{tag} class=\"{cssClass}\">{text}</{tag}>").Append(blockEquation ? "</p>" : string.Empty).AppendLine();
		}

		public void NewPlainHtml(string content, bool switchOffMathSigns, EquationPart equationPart, string htmlTag)
		{
			NewPlainHtml(content, switchOffMathSigns, equationPart, htmlTag, false);
		}

		/// <summary>Plain HTML in the current line, followed by a blank line when <paramref name="addBlankLine"/>.</summary>
		public void NewPlainHtml(string content, bool addBlankLine, EquationPart equationPart, string htmlTag, bool asNote = false)
		{
			NewPlainHtml(content, false, equationPart, htmlTag, asNote, false);
			if (addBlankLine)
			{
				NewBlankLine();
			}
		}

		/// <summary>
		/// A displayed equation "left value unit", continued by "relation rightSide rightSide2 rightUnit" when given (e.g. a resistance,
		/// the relation from <see cref="GetHTMLRel"/> and the load).
		/// </summary>
		public void NewEquation(string leftSide, string value, string unit = null, string unityCheck = null, string rightSide = null, string rightSide2 = null, string rightUnit = null)
		{
			var tex = Term(leftSide, value, unit);
			if (!string.IsNullOrEmpty(unityCheck) || !string.IsNullOrEmpty(rightSide) || !string.IsNullOrEmpty(rightSide2))
			{
				tex += " " + unityCheck + " " + Term(rightSide, rightSide2, rightUnit);
			}

			html.AppendLine($"<div class=\"equation\">{DisplayKaTeX(tex)}</div>");
		}

		/// <summary>An equation "left value unit", displayed on its own line or, when not <paramref name="blockEquation"/>, inline.</summary>
		public void NewEquation(string leftSide, string value, string unit, bool blockEquation)
		{
			if (blockEquation)
			{
				NewEquation(leftSide, value, unit);
			}
			else
			{
				html.AppendLine($"<span class=\"equation\">{KaTeX(Term(leftSide, value, unit))}</span>");
			}
		}

		/// <summary>A sentence: text, inline equation, text, inline equation.</summary>
		public void NewSentenceWith2Equations(string text1, string leftSide1, string value1, string unit1, string text2, string leftSide2, string value2, string unit2)
		{
			html.AppendLine($"<p>{text1} {KaTeX(Term(leftSide1, value1, unit1))} {text2} {KaTeX(Term(leftSide2, value2, unit2))}</p>");
		}

		/// <summary>
		/// Adds an explanation "left value unit: explanation" to the list written by <see cref="GetExplanations"/>.
		/// The explanation is HTML: <paramref name="fullExplanation"/> / <paramref name="isHtmlList"/> / <paramref name="allowMultipleLines"/> / <paramref name="isDisplayBlock"/> /
		/// <paramref name="handleUI"/> write it as a block of its own (it holds lists or lines), <paramref name="noExplWrapper"/> leaves out the separator,
		/// <paramref name="newEquation"/> / <paramref name="forceNewLine"/> / <paramref name="newLineInVisualization"/> / <paramref name="display"/> put it on a new line after the formula,
		/// <paramref name="blankLineAfter"/> / <paramref name="additionalTag"/> add a blank line after the item, <paramref name="asBold"/> writes the formula bold,
		/// <paramref name="removeDecimalsToTwo"/> rounds a numeric value to two decimals, <paramref name="addComma"/> adds a comma after the formula,
		/// <paramref name="interpret"/> / <paramref name="useTeXMode"/> / <paramref name="isLatex"/> write the explanation as TeX.
		/// </summary>
		public void AddNewExplanation(string leftSide, string value, string unit = null, string explanation = null, bool fullExplanation = false, bool newEquation = false, bool blankLineAfter = false,
			bool forceNewLine = false, bool noExplWrapper = false, bool newLineInVisualization = false, bool asBold = false, bool removeDecimalsToTwo = false, bool interpret = false,
			bool allowMultipleLines = false, bool display = false, bool useTeXMode = false, bool addComma = false, bool isLatex = false, bool isHtmlList = false, bool handleUI = false,
			bool isDisplayBlock = false, bool additionalTag = false, bool explanationSupplemetedByCodeReference = false)
		{
			if (removeDecimalsToTwo && double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out var number))
			{
				value = Math.Round(number, 2).ToString("0.##", CultureInfo.CurrentCulture);
			}

			var formula = KaTeX(Term(leftSide, value, unit)) + (addComma ? "," : string.Empty);
			if (asBold)
			{
				formula = ToBold(formula);
			}

			var text = interpret || useTeXMode || isLatex ? KaTeX(explanation) : explanation ?? string.Empty;
			if (fullExplanation || isHtmlList || allowMultipleLines || isDisplayBlock || handleUI || explanationSupplemetedByCodeReference)
			{
				text = $"<div>{text}</div>";
			}

			var separator = noExplWrapper ? string.Empty : newEquation || forceNewLine || newLineInVisualization || display ? ProtocolHelpers.NewLine : " ";
			explanations.Add(LiWrapper(formula + (string.IsNullOrEmpty(text) ? string.Empty : separator + text)) + (blankLineAfter || additionalTag ? ProtocolHelpers.NewLine : string.Empty));
		}

		/// <summary>Writes the explanations added since the last call as one list and starts a new one.</summary>
		public void GetExplanations()
		{
			if (explanations.Count > 0)
			{
				html.AppendLine($"<ul class=\"explanations\">{string.Concat(explanations)}</ul>");
				ClearExplanations();
			}
		}

		public void ClearExplanations() => explanations.Clear();

		/// <summary>Replaces a placeholder (e.g. "BETALG") written earlier in the block or its explanations.</summary>
		public void ReplaceSubstring(string oldValue, string newValue)
		{
			html.Replace(oldValue, newValue);
			for (var i = 0; i < explanations.Count; i++)
			{
				explanations[i] = explanations[i].Replace(oldValue, newValue);
			}
		}

		/// <summary>The block as HTML; explanations added after the last <see cref="GetExplanations"/> are not in it.</summary>
		public string GetFormulasBlock()
		{
			return $"<div class=\"formulas-block\">{html}</div>";
		}
	}
}
