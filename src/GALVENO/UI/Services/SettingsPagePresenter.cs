/*
 * Shows a settings object in a page and routes its ribbon commands and page actions to that object
 * through ISettingsData. Save and Load ask a file dialog for a path first and do nothing when it
 * returns null. Commit saves the settings and Cancel reloads them. OnModelChanged only binds
 * models that implement ISettingsData. ShowLineTypeSelector edits a copy of a pen in a modal
 * window and writes the copy back only when the dialog is confirmed.
 */
using CI.ServiceTypes;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Controls;
using GALVENO.UI.Services.Properties;
using PrideZa.IoC;
using PrideZa.UI.Controls;
using PrideZa.UI.EventArging;
using System.Windows;
using PrideZa.ServicesPresentation.WorkSpaces.Help;

namespace GALVENO.UI.Services
{
    /// <summary>
    /// ViewModel of the settings page.
    /// </summary>
    public class SettingsPagePresenter : ObjectViewModelControlBase
    {
        #region Properties

        /// <summary>
        /// Unity container.
        /// </summary>
        public IIdeaContainer UnityCont { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializing constructor.
        /// </summary>
        public SettingsPagePresenter()
        {
            // Sets a fixed 10-unit margin on every side of the page.
            Margin = new Thickness(10);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Resets current settings.
        /// </summary>
        [Constraint(name: ActionNames.RibbonSettings, parent: ActionNames.RibbonHome)]
        [IdeaCommand(Name = ActionNames.RibbonSettings, Parent = ActionNames.RibbonHome, Title = "GALVENO.UI.Services.SettingsPagePresenter.Reset", TooltipDescription = "GALVENO.UI.Services.SettingsPagePresenter.ResetToolTip", Location = 5, GroupName = "SettingsRibbonGroup", ImageUri = "/GALVENO.ServicesPresentation;component/Resources/Reset.png")]
        public virtual void Reset()
        {
            (Model as ISettingsData).Reset();
        }

        /// <summary>
        /// Saves current settings into seleted location.
        /// </summary>
        [Constraint(name: ActionNames.RibbonSettings, parent: ActionNames.RibbonHome)]
        [IdeaCommand(Name = ActionNames.presenterSave, Parent = ActionNames.RibbonSettings, Title = nameof(GALVENO.UI.Services.Properties.Resources.labelSave), TooltipDescription = "GALVENO.UI.Services.SettingsPagePresenter.SaveToolTip", Location = 6, GroupName = "SettingsRibbonGroup", ImageUri = "/GALVENO.ServicesPresentation;component/Resources/Save.png")]
        public virtual void Save()
        {
            string fileName = FileDialogHelper.SaveFile(Resources.SettingsXmlFileFilter, Resources.SettingsXmlFileTitle, "", "");
            // A null name from the save dialog skips the write, so no file is created or
            // overwritten.
            if (fileName != null)
            {
                (Model as ISettingsData).SaveAs(fileName);
            }
        }

        /// <summary>
        /// Loads settings from the selected file.
        /// </summary>
        [Constraint(name: ActionNames.RibbonSettings, parent: ActionNames.RibbonHome)]
        [IdeaCommand(Name = ActionNames.RibbonSettingsLoad, Parent = ActionNames.RibbonSettings, Title = nameof(GALVENO.UI.Services.Properties.Resources.LoadSettings), TooltipDescription = "GALVENO.UI.Services.SettingsPagePresenter.LoadSettings", Location = 2, GroupName = "SettingsRibbonGroup", ImageUri = "/GALVENO.ServicesPresentation;component/Resources/Open.png")]
        public virtual void Load()
        {
            string fileName = FileDialogHelper.OpenFile(Resources.SettingsXmlFileFilter, Resources.SettingsXmlFileTitle);
            // A null name from the open dialog leaves the current settings as they are.
            if (fileName != null)
            {
                (Model as ISettingsData).Load(fileName);
            }
        }

        /// <summary>
        /// Saves all changes in the page.
        /// </summary>
        /// <returns>True if successful (always true here).</returns>
        public override bool Commit()
        {
            (Model as ISettingsData).Save();
            // Commit has no failure path of its own, so its result is always true.
            return true;
        }

        /// <summary>
        /// Cancels all changes made to the property grid.
        /// </summary>
        public override void Cancel()
        {
            (Model as ISettingsData).Reload();
        }

        /// <summary>
        /// OnModelChanged.
        /// </summary>
        /// <param name="oldValue">oldValue.</param>
        /// <param name="newValue">newValue.</param>
        protected override void OnModelChanged(object oldValue, object newValue)
        {
            // Ignores null, an object equal to the current one, and any object that does not
            // implement ISettingsData. The guard keeps the page from rebinding needlessly or
            // binding to a non-settings object.
            if (newValue == null || newValue.Equals(oldValue) || !(newValue is ISettingsData))
            {
                return;
            }

            Model = newValue;
            // Setting the DataContext to the model lets the page's bindings show the settings.
            DataContext = Model;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Shows pop up dialog for line type selection.
        /// </summary>
        /// <param name="dataContext">Current pen.</param>
        /// <returns>True if successful. Returns null if someting went wrong.</returns>
        protected bool? ShowLineTypeSelector(object dataContext)
        {
            // A dataContext that is not a PenPresentation gives a null vm here.
            PenPresentation vm = dataContext as PenPresentation;

            LineTypeSelector selector = new LineTypeSelector();
            // The selector edits a clone, so the pen stays unchanged while the dialog is open and
            // when the dialog is dismissed.
            selector.DataContext = vm.Clone();

            SimpleWindow lineWindow = new SimpleWindow();
            lineWindow.MyContent = selector;
            lineWindow.Title = Resources.LineProperties;

            // Searches the open windows for the settings window so the dialog can be owned by it.
            // The match compares each window's ToString() with a fixed type name. If no window
            // matches, the dialog has no owner.
            foreach (var item in Application.Current.Windows)
            {
                if (item.ToString() == "GALVENO.UI.Services.SettingsPresenterWindow")
                {
                    lineWindow.Owner = item as Window;
                    break;
                }
            }

            // ShowDialog blocks until the window closes and returns a nullable bool.
            var result = lineWindow.ShowDialog();
            // Only an explicit true copies the edits back. False or null throws away the clone.
            if (result.HasValue && result.Value)
            {
                vm.CopyFrom(selector.DataContext);
            }

            // Returns the dialog result unchanged, so callers can tell a confirmed dialog (true)
            // from a dismissed one (false or null).
            return result;
        }

        #endregion
    }
}
