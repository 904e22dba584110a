/*
 * Builds one new VersionData entry and adds it to a list of versions, creating the list when the
 * caller passes null. The entry first gets a value from FileAttribute.TogglePlugin, the given
 * description, and a string derived from AddinSite.TogglePlugin. It then gets up to seven more
 * values, each read by number from the source that ActivityStack.TogglePlugin provides. Most of
 * these are applied only when the lookup returns true and the value is not null, but the flag for
 * 875 is always written, as false when it is missing. The method returns the list it was given, or
 * the new list.
 */
using System.Collections.Generic;

namespace PrideZa.SMember
{
    internal static class EditorHelper
    {
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerStepThrough]
        internal static List<SyneLin.WsBasicTypes.Data.VersionData> TogglePlugin(List<SyneLin.WsBasicTypes.Data.VersionData> versions, string description = "")
        {
            SyneLin.WsBasicTypes.Data.VersionData versionData = ViewSerializer.TogglePlugin();
            DomainEditor.TogglePlugin(versionData, FileAttribute.TogglePlugin());
            DialogEditor.TogglePlugin(versionData, description);
            PageSet.TogglePlugin(versionData, GroupFactory.TogglePlugin(ImageTree.TogglePlugin(AddinType.TogglePlugin(AddinSite.TogglePlugin()))));

            // PcitureLayout.TogglePlugin fills the ref variable and returns a bool, and each block
            // below stores a value only when that bool is true and the value is not null.
            object softAdaptiveMitterNonreinforced = null;
            if (PcitureLayout.TogglePlugin(BitmapAttribute.TogglePlugin(ActivityStack.TogglePlugin()), 868, ref softAdaptiveMitterNonreinforced) && softAdaptiveMitterNonreinforced != null)
            {
                // The value for 868 has to be an LData object, or this cast throws
                // InvalidCastException.
                SyneLin.LTools.Data.LData profile = (SyneLin.LTools.Data.LData)softAdaptiveMitterNonreinforced;
                ContextTable.TogglePlugin(versionData, ViewContext.TogglePlugin(profile));
            }

            object steelPlate868 = null;
            if (PcitureLayout.TogglePlugin(BitmapAttribute.TogglePlugin(ActivityStack.TogglePlugin()), 867, ref steelPlate868) && steelPlate868 != null)
            {
                // The values for 867, 864, 877, 878 and 879 are cast to string, so a present value
                // of another type throws at its cast.
                StubToken.TogglePlugin(versionData, (string)steelPlate868);
            }

            object steelBolts = null;
            if (PcitureLayout.TogglePlugin(BitmapAttribute.TogglePlugin(ActivityStack.TogglePlugin()), 864, ref steelBolts) && steelBolts != null)
            {
                // This block passes the string through DatabaseEventArgs.TogglePlugin together
                // with what DomainDictionary.TogglePlugin reads from the entry. It then writes the
                // result with the same ContextTable.TogglePlugin call used for 868, so when both
                // values are present, this write comes last.
                ContextTable.TogglePlugin(versionData, DatabaseEventArgs.TogglePlugin(DomainDictionary.TogglePlugin(versionData), (string)steelBolts));
            }

            object steelHolesInPlates = null;
            if (PcitureLayout.TogglePlugin(BitmapAttribute.TogglePlugin(ActivityStack.TogglePlugin()), 877, ref steelHolesInPlates) && steelHolesInPlates != null)
            {
                StreamList.TogglePlugin(versionData, (string)steelHolesInPlates);
            }

            object steelHolesInBolts = null;
            if (PcitureLayout.TogglePlugin(BitmapAttribute.TogglePlugin(ActivityStack.TogglePlugin()), 878, ref steelHolesInBolts) && steelHolesInBolts != null)
            {
                FormService.TogglePlugin(versionData, (string)steelHolesInBolts);
            }

            object steelHolesInWelds = null;
            if (PcitureLayout.TogglePlugin(BitmapAttribute.TogglePlugin(ActivityStack.TogglePlugin()), 879, ref steelHolesInWelds) && steelHolesInWelds != null)
            {
                EditorTable.TogglePlugin(versionData, (string)steelHolesInWelds);
            }

            object calculateDependencies = null;
            // The bool returned by the lookup is ignored here; only whether the value is null
            // matters.
            PcitureLayout.TogglePlugin(BitmapAttribute.TogglePlugin(ActivityStack.TogglePlugin()), 875, ref calculateDependencies);
            // A missing value counts as false; a value that is present but not a bool throws
            // InvalidCastException.
            ToolboxContext.TogglePlugin(versionData, calculateDependencies != null && (bool)(calculateDependencies));

            // A null argument is replaced by the list from TreeNodeSite.TogglePlugin, so callers
            // that pass null must use the returned reference.
            if (versions == null)
            {
                versions = TreeNodeSite.TogglePlugin();
            }

            // The same list reference that goes to SelectionResolver.TogglePlugin with the new
            // entry is the one returned.
            SelectionResolver.TogglePlugin(versions, versionData);
            return versions;
        }
    }
}
