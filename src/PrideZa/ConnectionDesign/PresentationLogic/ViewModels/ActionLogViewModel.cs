/*
 * Collects action messages in an observable list, in the order they were logged, so a bound view
 * can list them as they arrive.
 */
using System.Collections.ObjectModel;
using PrideZa.NotificationBase.Vm;

namespace PrideZa.ConnectionDesign.PresentationLogic.ViewModels
{
	public class ActionLogViewModel : BindableBase, IActionLogViewModel
	{
		public void LogAction(string message)
		{
			Lines.Add(message);
		}

		public ObservableCollection<string> Lines { get; set; } = [];
	}

	public interface IActionLogViewModel
	{
		void LogAction(string message);
	}
}
