using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Bolt check row of the information grid.
	/// </summary>
	public class BoltCheckResDataInfoVM : BaseCheckResDataVM<BoltCheckResDataWr>
	{
		public BoltCheckResDataInfoVM(IUnityContainer container) : base(container)
		{
		}

		public double BoltShearResistanceAnchor => Wrapper.Data.BoltShearResistanceAnchor;

		public double BoltTensionResistance => Wrapper.Data.BoltTensionResistance;

		public double BoltShearResistanceStandOffAnchor => Wrapper.Data.BoltShearResistanceStandOffAnchor;

		public double BoltTensionResistanceStandOffAnchor => Wrapper.Data.BoltTensionResistanceStandOffAnchor;
	}
}
