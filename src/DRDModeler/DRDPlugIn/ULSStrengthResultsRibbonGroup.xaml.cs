/*
 * Code-behind whose constructor builds this partial class's content from its companion XAML
 * markup.
 */
namespace DRDModeler.DRDPlugIn
{
    public partial class ULSStrengthResultsRibbonGroup
    {
        public ULSStrengthResultsRibbonGroup()
        {
            InitializeComponent();
        }
    }
}
