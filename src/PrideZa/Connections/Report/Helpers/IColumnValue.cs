/*
 * Names the row property a column shows, together with the WPF IValueConverter that converts that
 * property's value.
 */
using System.Windows.Data;

namespace PrideZa.Connections.Report.Helpers
{
	public interface IColumnValue
	{
		IValueConverter ValueConverter { get; }

		string PropertyName { get; }
	}
}
