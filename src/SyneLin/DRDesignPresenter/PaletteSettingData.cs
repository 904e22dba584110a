using System;
using System.Windows.Media;

namespace SyneLin.DRDesignPresenter
{
    /// <summary>
    /// Palette preferences of the design drawings, kept as XML in the application settings.
    /// </summary>
    [Serializable]
    public class PaletteSettingData
    {
        /// <summary>Colour of the auxiliary (dimension and helper) lines.</summary>
        public Color AuxiliaryVisible { get; set; } = Colors.Gray;
    }
}
