using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Plate check row.
	/// </summary>
	public class PlateCheckResDataVM : BaseCheckResDataVM<PlateCheckResDataWr>
	{
		public PlateCheckResDataVM(IUnityContainer container) : base(container)
		{
		}
	}
}
