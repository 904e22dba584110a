/*
 * Asks the user for a MIDAS project file through a Win32 open-file dialog. The dialog title and
 * extension filter depend on the product type. An unsupported product throws NotSupportedException
 * before the dialog opens. The selected path is returned, or null when the user does not confirm.
 */
namespace IdeaMidasCivilNXPlugin.Services;

using System;
using System.Linq;

using PrideZa.Diagnostics;
using PrideZa.Public;

using MidasNX.Contracts.Models;

using Microsoft.Win32;

public class MidasProjectService : IMidasProjectService
{
    public string? GetMidasProjectLocation(MidasProductType productType)
    {
        // Configure open file dialog box
        OpenFileDialog dialog = new OpenFileDialog();

        // Both switches reject the same products, so the first one throws before the filter is
        // set.
        switch (productType)
        {
            case MidasProductType.MidasCivil:
                dialog.Title = "Select path to active MIDAS CIVIL NX file";
                break;
            case MidasProductType.MidasGen:
                dialog.Title = "Select path to active MIDAS Gen NX file";
                break;
            default:
                throw new NotSupportedException($"Product {productType} is not supported");
        }

        switch (productType)
        {
            case MidasProductType.MidasCivil:
                dialog.Filter = "MIDAS CIVIL NX project (*.mcb; *.mcbz) | *.mcb;*.mcbz";
                break;
            case MidasProductType.MidasGen:
                dialog.Filter = "MIDAS GEN NX project (*.mgb; *.mgbz; *.mgbx) | *.mgb;*.mgbz;*.mgbx";
                break;
            default:
                throw new NotSupportedException($"Product {productType} is not supported");
        }

        // Show open file dialog box
        var app = System.Windows.Application.Current;
        // The dialog is owned by the active WPF window when one exists, so it stays modal to that
        // window; with no application or no active window it opens without an owner.
        var window = app?.Windows.OfType<System.Windows.Window>().FirstOrDefault(w => w.IsActive);
        bool? result = false;
        if (window != null)
        {
            result = dialog.ShowDialog(window);
        }
        else
        {
            result = dialog.ShowDialog();
        }

        // Process open file dialog box results
        if (result != true)
        {
            // ShowDialog returns a nullable bool, and anything but true, such as cancel or closing
            // the dialog, yields null.
            return null;
        }

        return dialog.FileName;
    }
}
