/*
 * Fills three-column sheet rows, joins numbers into semicolon-terminated text and writes the
 * report sheet's name and first two header cells.
 */
using System.Collections.Generic;
using Singletons;

namespace SyneLin.DRDesignCalculator.Result
{
	public partial class ResultOutputMakerXls
	{
		private void WriteRowWithAmount(SheetAccessor sheet, int row, string x, string y, double z)
		{
			sheet.Cells[row, 1].Value = x;
			sheet.Cells[row, 2].Value = y;
			// Only the third column is stored as a number rather than as text.
			sheet.Cells[row, 3].NumberValue = z;
		}

		private void WriteRowOfTexts(SheetAccessor sheet, int row, string x, string y, string z)
		{
			sheet.Cells[row, 1].Value = x;
			sheet.Cells[row, 2].Value = y;
			sheet.Cells[row, 3].Value = z;
		}

		/// <summary>
		/// Every value gets a trailing semicolon, so [1.5, 2] gives "1.5;2;" under a culture using
		/// a dot decimal separator, and an empty list gives an empty string.
		/// </summary>
		private string FormatDoubleList(IList<double> lst)
		{
			string result = string.Empty;

			foreach (double value in lst)
			{
				double doubleValue = value;
				result += doubleValue.ToString();
				result += ";";
			}
			return result;
		}

		private int BoolToInt(bool x) => x ? 1 : 0;

		private void WriteReportHeader(SheetAccessor sheet)
		{
			sheet.Name = SR.XLSX_BASE_MATERIAL_FIELD;
			sheet.Cells[1, 1].Value = "t";
			sheet.Cells[2, 1].Value = reportTitle;
		}
	}
}
