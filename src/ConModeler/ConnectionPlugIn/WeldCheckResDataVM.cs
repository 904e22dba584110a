using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Weld check row.
	/// </summary>
	public class WeldCheckResDataVM : BaseCheckResDataVM<WeldCheckResDataWr>
	{
		public WeldCheckResDataVM(IUnityContainer container) : base(container)
		{
		}

		public string MaterialName => Wrapper.Data.MaterialName;

		public double LengthElem => Wrapper.Data.LengthElem;

		public double PlasticStrain => Wrapper.Data.PlasticStrain;

		public double PlasticCapacity => Wrapper.Data.PlasticCapacity;

		public double LegSize => Wrapper.Data.LegSize;

		public bool Detailing => Wrapper.Data.IsDetailingStatusOK;
	}
}
