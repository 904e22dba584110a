using System.Windows;

namespace SyneLin.Controls
{
    /// <summary>Shared look of the suite's windows.</summary>
    public static class StyleManager
    {
        /// <summary>Where dialogs open by default.</summary>
        public static WindowStartupLocation DialogDefaultWindowLocation { get; set; } = WindowStartupLocation.CenterOwner;
    }
}
