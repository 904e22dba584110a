/*
 * Declares one asynchronous operation that shows a dialog for a given connection data model.
 */
using PrideZa.Models.Connection;
using System.Threading.Tasks;

namespace PrideZa.ConnectionDesign.PresentationLogic.Services
{
	public interface IDesignDialogService
	{
		Task ShowAsync(IConnectionDataModel model);
	}
}
