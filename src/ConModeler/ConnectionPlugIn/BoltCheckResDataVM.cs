using System.Globalization;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Bolt check row.
	/// </summary>
	public class BoltCheckResDataVM : BaseCheckResDataVM<BoltCheckResDataWr>
	{
		public BoltCheckResDataVM(IUnityContainer container) : base(container)
		{
		}

		public string BoltAssemblyName => Wrapper.Data.BoltAssemblyName;

		public string BoltShearForceString => Wrapper.Data.BoltShearForce.ToString(CultureInfo.CurrentCulture);

		public double BoltShearResistanceAnchor => Wrapper.Data.BoltShearResistanceAnchor;

		public double BoltShearResistanceAnchorLeverArm => Wrapper.Data.BoltShearResistanceAnchorLeverArm;

		public double ConeBreakoutResistance => Wrapper.Data.ConeBreakoutResistance;

		public bool Detailing => Wrapper.Data.IsDetailingStatusOK;

		public double InteractionTensionShear => Wrapper.Data.InteractionTensionShear;

		public double InteractionTensionShearAnchor => Wrapper.Data.InteractionTensionShearAnchor;

		public double UnityCheckShear => Wrapper.Data.UnityCheckShear;
	}
}
