/*
 * Combo-box editor that keeps its base behaviour and sets the given data template on the base's
 * combo, so each entry is drawn with that template.
 */
using SyneLin.Controls.PropertyGrid;
using System.Windows;

namespace SyneLin.WsLib
{
    public class PicturedComboEditor : UserDefinedComboEditor
    {
        public PicturedComboEditor(PropertyGridLabel label, IPropertyGridItem property, DataTemplate itemTemplate)
            : base(label, property)
        {
            this.myCombo.ItemTemplate = itemTemplate;
        }
    }
}
