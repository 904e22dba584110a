/*
 * Describes one module tile: its display name, image file, command and command parameter. The
 * constructor alone sets these, and Functionality is always the Res.Common_New text.
 */
using System.Windows.Input;

namespace PrideZa.ViewModels
{
	internal class ModuleViewModel
	{
		public ModuleViewModel(string name, string imageSource, ICommand command, object commandParameter)
		{
			Name = name;
			ImageSource = imageSource;
			Command = command;
			CommandParameter = commandParameter;
			Functionality = Res.Common_New;
		}

		public ICommand Command { get; private set; }

		public object CommandParameter { get; private set; }

		public string Functionality { get; private set; }

		public string ImageSource { get; private set; }

		public string Name { get; private set; }
	}
}
