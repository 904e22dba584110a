/*
 * Once loaded, the window hands the process command-line arguments to the export model it was
 * constructed with and then closes itself immediately.
 */
using System;
using System.Windows;

namespace SyneLin.TeklaCBFEM
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		private IdeaConnectionExport mainModel;

		public MainWindow(IdeaConnectionExport ideaConnectionExport)
		{
			mainModel = ideaConnectionExport;
			InitializeComponent();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			string[] args = Environment.GetCommandLineArgs();
			mainModel.ExportModel(args);
			Close();
		}
	}
}
