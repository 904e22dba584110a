/*
 * Asks the user to confirm closing each module that needs confirmation, closing it on Yes; the
 * first refusal returns false.
 */
using GALVENO.UI.Common.Dialogs;
using Prism.Services.Dialogs;
using PrideZa.AppAutomation;
using ValroTra.Properties;

namespace PrideZa.Modules
{
    public static class ModuleHelper
    {
        public static bool IsModuleClosedOrAskUser(IDialogService dialogService, params IModule[] modules)
        {
            foreach (IModule module in modules)
            {
                // Modules without the ConfirmNeeded flag are passed over unclosed, so an empty
                // array yields true.
                if (module.IsClosingPossible().HasFlag(ClosingStatus.ConfirmNeeded))
                {
                    bool ret = false;
                    // ret stays false unless the callback sees Yes.
                    dialogService.ShowConfirmDialog(string.Format(Resources.ModuleCloseConfirmation, module.Name), null, false, (IDialogResult reasonMap) =>
                    {
                        if (reasonMap.Result != ButtonResult.Yes)
                        {
                            // User wants to cancel
                            ret = false;
                            return;
                        }
                        module.Close();
                        ret = true;
                    });
                    // Modules confirmed earlier stay closed after a later refusal.
                    if (!ret)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

    }
}
