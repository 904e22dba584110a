/*
 * Property-grid item for a string parameter chosen from the definition's enum entries and edited
 * through PicturedComboEditor. ParseUnknownParam maps the stored string to its matching enum
 * record, UpdateUnknownParam writes a chosen record's value back, and the grid obtains the editor
 * through CreateEditor, which passes on the template kept from construction.
 */
using SyneLin.Controls.PropertyGrid;
using System;
using System.Linq;
using System.Windows;

namespace SyneLin.WsLib
{
    public class PicturedComboPropertyItem : WsLibPropertyItem, IPropertyGridEditorService
    {
        private DataTemplate itemTemplate;
        
        public PicturedComboPropertyItem(DataTemplate itemTemplate, DefineRec def, DataRec data, string category, Action<DataRec> onChanged)
              : base(def, data, category, null, onChanged)
        {
            this.itemTemplate = itemTemplate;
        }

        public override object ParseUnknownParam(DataRec data, SyneLin.Common.IUnitData unit)
        {
            StringParam param = new DataWrapper<StringParam>(data).Value;
            string v = param.Value;
            // Returns null when no entry's Value equals the stored string.
            object newValue = myDef.EnumDef.FirstOrDefault(o => o.Value == v);
            return newValue;
        }

        public override bool UpdateUnknownParam(object value, DataRec data, SyneLin.Common.IUnitData unit, Action<DataRec> onChangedData)
        {
            // Reads and writes myData rather than the data argument.
            DataWrapper<StringParam> param = new DataWrapper<StringParam>(myData);
            EnumRec<string> d = value as EnumRec<string>;
            // Returns false with nothing written when the chosen value equals the stored one, so
            // the caller can skip change handling.
            if (param.Value.Value == d.Value)
                return false;
            param.Value.Value = d.Value;
            param.UpdateData();
            return true;
        }
        
        public override Type PropertyTypeUnknownParam(DefineRec def)
        {
            // Reports UserDefinedCombo as the property type.
            return typeof(UserDefinedCombo);
        }
        ValueEditorBase IPropertyGridEditorService.CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
        {
            return new PicturedComboEditor(label, pgItem, this.itemTemplate);
        }
    }
}
