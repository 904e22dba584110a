/*
 * Exposes one analysis check result to views as read-only values, each read again from the base
 * view model's Wrapper on every property access.
 */
using Unity;

namespace ConModeler.ConnectionPlugIn
{
	public class AnalysisCheckResDataVM : BaseCheckResDataVM<AnalysisCheckResDataWr>
	{
		public AnalysisCheckResDataVM(IUnityContainer container) : base(container)
		{
		}

		public double AppliedLoadPercentage => Wrapper.AppliedLoadPercentage;
		public double CriticalLoadCoeff => Wrapper.CriticalLoadCoeff;
		public string Message => Wrapper.Message;

	}
}
