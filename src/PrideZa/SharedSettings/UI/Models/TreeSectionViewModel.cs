/*
 * One node of a settings section tree. Each node has a caption, child nodes in an observable
 * collection that a bound view can track as it changes, and four commands for export and for
 * resetting to default, imperial or metric values.
 */
using CommunityToolkit.Mvvm.Input;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace PrideZa.SharedSettings.UI.Models
{
    public class TreeSectionViewModel
    {
        public string Caption { get; set; }

        public ICommand ExportCommand { get; }
        public ICommand ResetToDefaultCommand { get; }
        public ICommand ResetToImperialCommand { get; }
        public ICommand ResetToMetricCommand { get; }

        public ObservableCollection<TreeSectionViewModel> Items { get; set; } = new ObservableCollection<TreeSectionViewModel>();

        /// <summary>
        /// The commands are created once here and exposed through get-only properties, so bindings
        /// keep the same objects; a RelayCommand built without a predicate can always execute.
        /// </summary>
        public TreeSectionViewModel()
        {
            ExportCommand = new RelayCommand(ExecuteExportCommand);
            ResetToDefaultCommand = new RelayCommand(ExecuteResetToDefaultCommand);
            ResetToImperialCommand = new RelayCommand(ExecuteResetToImperialCommand);
            ResetToMetricCommand = new RelayCommand(ExecuteResetToMetricCommand);
        }

        private void ExecuteExportCommand()
        {
        }

        private void ExecuteResetToImperialCommand()
        {
        }

        private void ExecuteResetToDefaultCommand()
        {
        }

        private void ExecuteResetToMetricCommand()
        {
        }


    }
}
