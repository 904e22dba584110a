namespace SyneLin.Controls.PropertyGrid.Editors
{
    /// <summary>A custom editor control shown in a property grid row.</summary>
    public interface ICustomPGEditorControl
    {
        /// <summary>Moves keyboard focus to the editor's editable element.</summary>
        void SetFocus();
    }
}
