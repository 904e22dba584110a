/*
 * Declares five shared property-grid commands for the library-items editor, each built from a
 * string key and typed by two arguments. Because they are static readonly fields, every use in the
 * process refers to the same command instance. Renaming a key or changing a type pair affects
 * every place that uses that command.
 */
using PrideZa.LibItemsInProjectEditor.Controls;
using PrideZa.PropertyGrid;

namespace PrideZa.LibItemsInProjectEditor
{
    public static class LibItemsInProjectEditorCommands
    {
        public static readonly PrideZa.PropertyGrid.Commands.Command<ShapeControlValue, ShapeControlValue> OpenSelectCssShapeDialog = new ("edit_shape2");

        public static readonly PrideZa.PropertyGrid.Commands.Command<GcssShapeControlValue, GcssShapeControlValue> OpenSelectGcssShapeDialog = new("edit_shape_gcss");

        public static readonly PrideZa.PropertyGrid.Commands.Command<ShapeControlValue, bool> InitializeShapeControl = new("initialize_shape2");

        public static readonly PrideZa.PropertyGrid.Commands.Command<EditButtonPropertyValue, EditButtonPropertyValue> OpenGcssEditDialog = new("edit_gcss");

        public static readonly PrideZa.PropertyGrid.Commands.Command<EditButtonPropertyValue, EditButtonPropertyValue> TestGcssConversion = new("test_gcss_conversion");
    }
}
