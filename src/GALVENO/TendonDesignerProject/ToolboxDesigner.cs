/*
 * Builds one VersionData record, fills it from a series of keyed values, and hands it with a
 * version list to VectorSet. Each keyed value is read through XmlFileLoader into an object and
 * applied only when the read left it non-null, so a missing value leaves that part unset.
 */
namespace GALVENO.TendonDesignerProject
{
    using SyneLin.LTools.Data;
    using SyneLin.OpenModel;
    using SyneLin.Prestress.Open;
    using SyneLin.Prestress.Open.Design;
    using SyneLin.WsBasicTypes.Data;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;

    internal static class ToolboxDesigner
    {
        [DebuggerNonUserCode, DebuggerStepThrough]
        internal static List<VersionData> ToggleEditor(List<VersionData> versions, string reasonInitialized = "")
        {
            VersionData data = ActionConverter.ShowServer();
            ComponentDesigner.ShowServer(data, ActivityTree.ShowServer());
            PartitionFactory.ShowServer(data, reasonInitialized);
            ControlScope.ShowServer(data, BookmarkManager.ShowServer(GroupDictionary.ShowServer(EditorEventArgs.ShowServer(ProcessTree.ShowServer()))));
            // prog is the same object as data, so every later step writes into this one record.
            VersionData prog = data;
            object dataValue = null;
            XmlFileLoader.ShowServer(ActionInfo.ShowServer(LineManager.ShowServer()), 0x364, ref dataValue);
            if (dataValue != null)
            {
                // The value must be an LData, or the cast throws InvalidCastException. The string
                // casts below behave the same way.
                LData data2 = (LData) dataValue;
                NodeConverter.ShowServer(prog, FormTree.ShowServer(data2));
            }
            object textValue = null;
            XmlFileLoader.ShowServer(ActionInfo.ShowServer(LineManager.ShowServer()), 0x363, ref textValue);
            if (textValue != null)
            {
                XmlFileQueue.ShowServer(prog, (string) textValue);
            }
            object pathValue = null;
            XmlFileLoader.ShowServer(ActionInfo.ShowServer(LineManager.ShowServer()), 0x360, ref pathValue);
            if (pathValue != null)
            {
                // This value is combined with something read from prog, so it relies on the
                // earlier steps having filled prog.
                NodeConverter.ShowServer(prog, ToolboxType.ShowServer(ProjectDesigner.ShowServer(prog), (string) pathValue));
            }
            object firstValue = null;
            XmlFileLoader.ShowServer(ActionInfo.ShowServer(LineManager.ShowServer()), 0x36d, ref firstValue);
            if (firstValue != null)
            {
                FileManager.ShowServer(prog, (string) firstValue);
            }
            object secondValue = null;
            XmlFileLoader.ShowServer(ActionInfo.ShowServer(LineManager.ShowServer()), 0x36e, ref secondValue);
            if (secondValue != null)
            {
                DatabaseLoader.ShowServer(prog, (string) secondValue);
            }
            object thirdValue = null;
            XmlFileLoader.ShowServer(ActionInfo.ShowServer(LineManager.ShowServer()), 0x36f, ref thirdValue);
            if (thirdValue != null)
            {
                EditorResolver.ShowServer(prog, (string) thirdValue);
            }
            object flagValue = null;
            XmlFileLoader.ShowServer(ActionInfo.ShowServer(LineManager.ShowServer()), 0x36b, ref flagValue);
            // A missing flag counts as false. A present value must be a boxed bool, or the
            // unboxing throws.
            ToolbarOptions.ShowServer(prog, (flagValue != null) && ((bool) flagValue));
            // A null list is replaced by one from EmulatorSerializer. Otherwise the caller's own
            // list object is passed on and returned.
            if (versions == null)
            {
                versions = EmulatorSerializer.ShowServer();
            }
            VectorSet.ShowServer(versions, prog);
            return versions;
        }
    }
}
