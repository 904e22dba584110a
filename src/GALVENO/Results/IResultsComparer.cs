namespace GALVENO.Results
{
	/// <summary>
	/// Compares values of result arrays picked by extreme items, and reads a value for the 3D
	/// presenter.
	/// </summary>
	public interface IResultsComparer
	{
		bool IsBigger(IExtremeItem item1, object obj1, IExtremeItem item2, object obj2);

		bool IsSmaller(IExtremeItem item1, object obj1, IExtremeItem item2, object obj2);

		bool GetValFor3DPresenter(IResultsProperty iDAResultsProp, object pval, ref float val, ref float dx);
	}
}
