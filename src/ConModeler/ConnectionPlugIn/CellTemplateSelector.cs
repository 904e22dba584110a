namespace ConModeler.ConnectionPlugIn
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Defines a cell template class supporting changes from enabled state to disabled state.
    /// </summary>
    public class CellTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CellTemplateSelector"/> class.
        /// </summary>
        public CellTemplateSelector() : base()
        {
        }

        #region DataMemebers

        /// <summary>
        /// Gets or sets the template of the cell when it is in enabled state.
        /// </summary>
        public DataTemplate EnabledCell { get; set; }

        /// <summary>
        /// Gets or sets the template of the cell when it is in disabled state.
        /// </summary>
        public DataTemplate DisabledCell { get; set; }

        /// <summary>
        /// Gets or sets the property name of the item which defines the enabled state.
        /// </summary>
        public string IsEnabledDataMember { get; set; }

        #endregion

        /// <summary>
        /// Provides dynamically template based on the value of the IsEnabled property of the given item.
        /// </summary>
        /// <param name="item">The instance of the item containning the information's about the cell state.</param>
        /// <param name="container">The UI element that contains the template.</param>
        /// <returns>Returns a <see cref="DataTemplate" /> that is based on the value of the IsEnabled property of the item.</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Null items occur for empty rows; returning null leaves template choice to WPF.
            if (item == null)
            {
                return null;
            }

            // IsEnabledDataMember must name a public property of the item holding a bool; an unset
            // name or a missing property throws here.
            object isEnabled = item.GetType().GetProperty(this.IsEnabledDataMember).GetValue(item, null);
            // A null value yields no template, so WPF falls back to its default cell content.
            if (isEnabled == null)
            {
                return null;
            }
            else if ((bool)isEnabled)
            {
                return this.EnabledCell;
            }
            else
            {
                // Any false value picks DisabledCell, which may itself be null if never set.
                return this.DisabledCell;
            }
        }
    }
}
