/*
 * Merges a fixed set of shared WPF resource dictionaries into the application's resources once,
 * then runs a caller-supplied dialog function with the application's main window. The static flag
 * is shared state: the first OpenDialog or OpenDialogModal call loads the dictionaries, and later
 * calls skip the loading. A helper also resolves and creates a working folder beside the Tekla
 * model folder.
 */
using SyneLin.Controls;
using PrideZa.BimApi;
using PrideZa.Plugin;
using System;
using System.Windows;
using Tekla.Structures.Datatype;

namespace SyneLin.TeklaLink
{
	public static class IdeaWindowTools
    {
		/// <summary>
		/// Guards ReadIdeaResources; because it is public, resetting it to false makes the next
		/// dialog call merge every dictionary again.
		/// </summary>
		public static bool ResourcesInitialized = false;
		static IdeaWindowTools()
		{
		}
		static public T OpenDialog<T>(Func<Window, T> action)
		{
			ReadIdeaResources();
			// The function's return value is passed back unchanged.
			return action(Application.Current.MainWindow);
		}
		static public T OpenDialogModal<T>(Func<Window, object, T> action, object param)
		{
			ReadIdeaResources();
			return action(Application.Current.MainWindow, param);
		}
		private static void Window_Loaded(object sender, RoutedEventArgs e)
		{
			Window window = sender as Window;
			if (window == null)			{				return;			}
			// Applies Tekla styling to the window that raised Loaded; non-Window senders are
			// ignored.
			TeklaStructuresStyleManager.Instance.AdaptStyleToTeklaStructures(window);
		}
		static void ReadIdeaResources()
		{
			if (!ResourcesInitialized)			{
                ResourceDictionary r1 = new ResourceDictionary(); r1.Source = new Uri("/SyneLin.Controls;component/Styles/NameSpace.Default.xaml", UriKind.RelativeOrAbsolute);
                ResourceDictionary r2 = new ResourceDictionary(); r2.Source = new Uri("/SyneLin.Controls;component/Resources/ConnectionIcon.Resources.Default.xaml", UriKind.RelativeOrAbsolute);
                ResourceDictionary r3 = new ResourceDictionary(); r3.Source = new Uri("/SyneLin.Controls;component/Resources/ConnectionIcon.Resources.Default.xaml", UriKind.RelativeOrAbsolute);
                ResourceDictionary r4 = new ResourceDictionary(); r4.Source = new Uri("/SyneLin.Controls;component/Resources/Material.Resources.Default.xaml", UriKind.RelativeOrAbsolute);
                ResourceDictionary r5 = new ResourceDictionary(); r5.Source = new Uri("/SyneLin.Controls;component/Resources/Ribbon.Buttons.Small.xaml", UriKind.RelativeOrAbsolute);
                ResourceDictionary r6 = new ResourceDictionary(); r6.Source = new Uri("/SyneLin.Controls;component/Resources/BCIcons.resources.Default.xaml", UriKind.RelativeOrAbsolute);
                // WPF searches merged dictionaries from last to first, so on duplicate keys the
                // later additions win.
                Application.Current.Resources.MergedDictionaries.Add(r1);
				Application.Current.Resources.MergedDictionaries.Add(r2);
				Application.Current.Resources.MergedDictionaries.Add(r3);
				Application.Current.Resources.MergedDictionaries.Add(r4);
				Application.Current.Resources.MergedDictionaries.Add(r5);
				Application.Current.Resources.MergedDictionaries.Add(r6);
				// Set only after all adds, so an exception while loading leaves it false and a
				// later call retries.
				ResourcesInitialized = true;
			}
		}
	}
	public class IdeaExportCommons
    {
		public const string IdeaExportFolderName = "IdeaConnectionsExport";
		public const string SelectionFileExtension = ".selection";
		public IdeaExportCommons()
        {

        }
        public static string GetIdeaConnProjectDir(Tekla.Structures.Model.Model model)
        {
			// For a model path "Models\Bridge", this gives "Models\Bridge\..\FemApp", a sibling
			// folder; the ".." segment stays in the returned string.
			string dir = System.IO.Path.Combine(model.GetInfo().ModelPath, "..\\FemApp");
			if (!System.IO.Directory.Exists(dir))
            {
				System.IO.Directory.CreateDirectory(dir);
			}
			return dir;
		}
    }
}
