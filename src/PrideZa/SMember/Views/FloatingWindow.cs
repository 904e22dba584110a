/*
 * Three members with implicit values 0, 1 and 2 in declaration order, so reordering them renumbers
 * them.
 */
using SyneLin.OpenModel;
using Telerik.Windows.Controls.Navigation;

namespace PrideZa.SMember.Views;

internal enum FloatingWindow
{
    ModelItems,
    ProjectInfo,
    ResultsColorSpectrum
}
