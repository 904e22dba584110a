namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Interaction logic for LoadXMLEditGroup.
    /// </summary>
    public partial class LoadXMLEditGroup
    {
         /// <summary>
        /// Initializes a new instance of the <see cref = "LoadXMLEditGroup" /> class.
        /// </summary>
        public LoadXMLEditGroup()
        {
            // Loads the import and export ribbon group from its XAML.
            this.InitializeComponent();
        }
    }
}
