/*
 * Exposes a project check result's Item and ItemInfo strings, each read from the Wrapper on
 * access.
 */
using Unity;

namespace ConModeler.ConnectionPlugIn
{
	public class ProjectCheckResDataVM : BaseCheckResDataVM<ProjectCheckResDataWr>
	{
		public ProjectCheckResDataVM(IUnityContainer container) : base(container)
		{
		}

		public string Item => Wrapper.Item;
		public string ItemInfo => Wrapper.ItemInfo;
	}
}
