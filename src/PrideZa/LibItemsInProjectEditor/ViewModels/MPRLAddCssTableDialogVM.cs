/*
 * Backs a Prism dialog that asks for a new table name and checks it with a validator supplied by
 * the caller. The input parameters carry the initial name under "name" and the validator under
 * "validateName". On OK a valid name is returned under "name" with ButtonResult.OK, while Cancel
 * returns no parameters.
 */
using System;
using GALVENO.UI.Common.Dialogs.ViewModels;
using CommunityToolkit.Mvvm.Input;
using PrideZa.Diagnostics;
using PrideZa.UserMprl.Mprl.WsLibStructure;
using Prism.Services.Dialogs;
using PrideZa.Translation;

namespace PrideZa.LibItemsInProjectEditor.ViewModels
{
    internal class MPRLAddCssTableDialogInputParameters : DialogParameters
    {
        public MPRLAddCssTableDialogInputParameters(
            string name, 
            Func<string, bool> validateTableName)
        {
            Add("name", name);
            Add("validateName", validateTableName);
        }
    }

    internal class MPRLAddCssTableDialogResultParameters : DialogParameters
    {
        public MPRLAddCssTableDialogResultParameters(string name)
        {
            Add("name", name);
        }
    }

    public partial class MPRLAddCssTableDialogVM : DialogViewModelBase
    {
        private string _name = "";
        private bool _invalidName = false;

        /// <summary>
        /// Set only in OnDialogOpened; the Name setter calls it, so it must be assigned before any
        /// name is.
        /// </summary>
        private Func<string, bool> _isNameValid;

        public string Name { get => _name; set { if (SetProperty(ref _name, value)) {
                    InvalidName = !_isNameValid(Name);
                } } }

        /// <summary>
        /// Changing this flag also notifies TableNameNotValidMsg, whose text is formatted with the
        /// current Name.
        /// </summary>
        public bool InvalidName { get => _invalidName; private set { if (SetProperty(ref _invalidName, value)) { RaisePropertyChanged(nameof(TableNameNotValidMsg)); } } }

        public string TableNameNotValidMsg => String.Format(PrideZa.Translation.Resources.MPRL_InvalidCssNamePrompt, Name);

        public override double MinHeight => 130;

        public MPRLAddCssTableDialogVM()
        {
            Title = SyneLin.MprlClient.Properties.Resources.NewTable;
        }

        /// <summary>
        /// called when the dialog is opened, to initialize values
        /// </summary>
        public override void OnDialogOpened(IDialogParameters parameters)
        {
            // The validator is read before Name is assigned because assigning Name runs the
            // validator.
            _isNameValid = parameters.GetValue<Func<string, bool>>("validateName");
            Name = parameters.GetValue<string>("name");
        }
        

        [RelayCommand]
        private void OnOk()
        {
           // Validates again because the Name setter only validates when the value changes, so an
           // initial name equal to the default empty string never triggers it.
           InvalidName = !_isNameValid(Name);
           if (InvalidName)
           {
               return;
           }

           RaiseRequestClose(new DialogResult(ButtonResult.OK, new MPRLAddCssTableDialogResultParameters(Name)));
        }
        
        [RelayCommand]
        private void OnCancel()
        {
            // Closes with ButtonResult.Cancel and no parameters, so no name is returned.
            RaiseRequestClose(new DialogResult(ButtonResult.Cancel));
        }
    }
}
