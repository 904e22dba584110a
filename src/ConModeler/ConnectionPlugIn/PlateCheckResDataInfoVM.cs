using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Plate check row of the information grid.
	/// </summary>
	public class PlateCheckResDataInfoVM : BaseCheckResDataVM<PlateCheckResDataWr>
	{
		public PlateCheckResDataInfoVM(IUnityContainer container) : base(container)
		{
		}
	}
}
