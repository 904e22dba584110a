namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Description for AdvancedModeGroup.
    /// </summary>
    public partial class AdvancedModeGroup
    {
        /// <summary>
        /// Initializes a new instance of the <see cref = "AdvancedModeGroup" /> class.
        /// </summary>
        public AdvancedModeGroup()
        {
			// Builds the settings, equilibrium and load-by-percent buttons declared in the XAML.
			this.InitializeComponent();
        }
    }
}
