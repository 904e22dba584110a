using System;

namespace GALVENO.Results
{
	/// <summary>
	/// ResultsFloatComparer class. Compare two IResultsProperty(float) item by index value
	/// </summary>
	public class ResultsFloatComparer : IResultsComparer
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ResultsFloatComparer()
		{}

		/// <summary>
		/// Implement the IResultsComparer interface's method
		/// Determine whether the item1' value is bigger than item2's according to item1 and items2's index.
		/// </summary>
		/// <param name="item1">The first ExtremeItem which is used to index the value result array</param>
		/// <param name="obj1">The value result array for the first ExtremeItem</param>
		/// <param name="item2">The second ExtremeItem which is used to index the value result array</param>
		/// <param name="obj2">The value result array for the second ExtremeItem</param>
		public bool IsBigger(IExtremeItem item1, object obj1, IExtremeItem item2, object obj2)
		{
			// The casts throw InvalidCastException unless both arrays are float[]; an index
			// outside an array throws IndexOutOfRangeException.
			float[] values1 = (float[])obj1;
			float[] values2 = (float[])obj2;
			// Arguments go in as (item2's value, item1's value), so the result is whether item2's
			// value exceeds item1's by the tolerance, not the reverse.
			if (Compare.IsAbsoluteBigger(values2[item2.Index], values1[item1.Index], 1.0e-10))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Implement the IResultsComparer interface's method
		/// Determine whether the item1' value is smaller than item2's according to item1 and items2's index.. 
		/// </summary>
		/// <param name="item1">The first ExtremeItem which is used to index the value result array</param>
		/// <param name="obj1">The value result array for the first ExtremeItem</param>
		/// <param name="item2">The second ExtremeItem which is used to index the value result array</param>
		/// <param name="obj2">The value result array for the second ExtremeItem</param>
		public bool IsSmaller(IExtremeItem item1, object obj1, IExtremeItem item2, object obj2)
		{
			float[] values1 = (float[])obj1;
			float[] values2 = (float[])obj2;
			// Same swapped order as IsBigger: item2's value is tested against item1's with a
			// 1.0e-10 tolerance.
			if (Compare.IsAbsoluteSmaller(values2[item2.Index], values1[item1.Index], 1.0e-10))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Implement the IResultsComparer interface's method
		/// To value
		/// </summary>
		/// <param name="iDAResultsProp">Results property</param>
		/// <param name="pval">value</param>
		/// <param name="val">Return value</param>
		/// <param name="dx">Return dx value</param>
		public bool GetValFor3DPresenter(IResultsProperty iDAResultsProp, object pval, ref float val, ref float dx)
		{
			float[] values = (float[])pval;
			// The value is the indexed entry times Factor, e.g. 2.5 with Factor 4 gives 10; dx is
			// left unchanged.
			val = (float)(values[iDAResultsProp.Index] * iDAResultsProp.Factor);
			// Always true; a failure surfaces as an exception from the cast or the index.
			return true;
		}
	}
}
