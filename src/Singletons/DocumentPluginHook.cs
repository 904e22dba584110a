/*
 * Hook tied to one AutoCAD document that acts only when a selection import starts, raising windows
 * to the foreground; every other import callback does nothing.
 */
using Autodesk.AutoCAD.ApplicationServices;
using SyneLin.OpenModel;
using PrideZa.BimApiLink.Hooks;
using PrideZa.Plugin;
using System.Diagnostics;

namespace Singletons
{
	internal class DocumentPluginHook : IPluginHook
	{
		private Document _document;

		public DocumentPluginHook(Document document)
		{
			_document = document;
		}

		public void EnterImport(CountryCode countryCode)
		{
		}

		public void EnterImportSelection(RequestedItemsType requestedType)
		{
			// The document window is raised first and the host process main window is raised last.
			NativeMethods.SetForegroundWindow(_document.Window.Handle);
			NativeMethods.SetForegroundWindow(Process.GetCurrentProcess().MainWindowHandle);
		}

		public void ExitImport(CountryCode countryCode)
		{
		}

		public void ExitImportSelection(RequestedItemsType requestedType)
		{
		}
	}
}
