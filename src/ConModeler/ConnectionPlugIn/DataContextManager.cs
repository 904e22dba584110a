/*
 * Sets the data context of grid column headers to a task check view model.
 */
using SyneLin.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace ConModeler.ConnectionPlugIn
{
	public class DataContextManager
	{
		public DataContextManager()
		{
		}

		public void SetDataContextForComplexSymbolControlHeader(RadGridView gridView, TaskCheckVM vm)
		{
			// Only headers that are ComplexSymbolControl instances get the view model. Other
			// headers are left unchanged, and a later call overwrites the earlier view model.
			foreach (GridViewColumn column in gridView.Columns)
			{
				if (column.Header is ComplexSymbolControl ccGridViewSymbolControl)
				{
					ccGridViewSymbolControl.DataContext = vm; 
				}
			}
		}
	}
}
