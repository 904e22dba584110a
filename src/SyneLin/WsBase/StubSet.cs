/*
 * Creates one VersionData, fills it from several sources, and appends it to a list of versions
 * that is then returned. After the first setup calls, seven values are fetched one at a time
 * through AssistantScope.NavigateBookmark. Each value is identified by a number and written into
 * its own ref slot, which starts as null. A value that stays null is skipped, so the matching step
 * leaves the VersionData unchanged. The last value, the flag, is the exception: when it is
 * missing, false is still applied. When no list is passed, a new one from Method.NavigateBookmark
 * is used.
 */
using System.Collections.Generic;
using SyneLin.WsBasicTypes.Data;
using SyneLin.LTools.Data;

namespace SyneLin.WsBase
{
    internal static class StubSet
    {
        [System.Diagnostics.DebuggerNonUserCode, System.Diagnostics.DebuggerStepThrough]
        internal static List<VersionData> NavigateBookmark(List<VersionData> versions, string address = "")
        {
            VersionData versionData = FileAttribute.NavigateBookmark();
            PluginInfo.NavigateBookmark(versionData, ConnectionQueue.NavigateBookmark());
            AddinInfo.NavigateBookmark(versionData, address);
            ToolbarDesigner.NavigateBookmark(versionData, AddinResolver.NavigateBookmark(ServerSet.NavigateBookmark(FormOptions.NavigateBookmark(FunctionInfo.NavigateBookmark()))));
            VersionData current = versionData;
            // Each ref slot starts as null, so a lookup that finds nothing is caught by the null
            // checks that follow it.
            object dataValue = default;
            AssistantScope.NavigateBookmark(DirectoryHelper.NavigateBookmark(ViewAttribute.NavigateBookmark()), 868, ref dataValue);
            object nameValue = default, suffixValue = default, processValue = default, addinValue = default, emulatorValue = default, flagValue = default;
            if (dataValue != null)
            {
                // The cast throws InvalidCastException if the value fetched with 868 is not LData.
                LData storedData = (LData)dataValue;
                RegistryProvider.NavigateBookmark(current, ConfigScope.NavigateBookmark(storedData));
            }
            AssistantScope.NavigateBookmark(DirectoryHelper.NavigateBookmark(ViewAttribute.NavigateBookmark()), 867, ref nameValue);
            if (nameValue != null)
            {
                AspectConverter.NavigateBookmark(current, (string)nameValue);
            }
            AssistantScope.NavigateBookmark(DirectoryHelper.NavigateBookmark(ViewAttribute.NavigateBookmark()), 864, ref suffixValue);
            if (suffixValue != null)
            {
                // This reads a value back from current and passes it, with the suffix, to
                // IconStream.NavigateBookmark. The result goes through the same RegistryProvider
                // call as the stored data, so running this step after the 868 step means it works
                // from that result.
                RegistryProvider.NavigateBookmark(current, IconStream.NavigateBookmark(IconProvider.NavigateBookmark(current), (string)suffixValue));
            }
            AssistantScope.NavigateBookmark(DirectoryHelper.NavigateBookmark(ViewAttribute.NavigateBookmark()), 877, ref processValue);
            if (processValue != null)
            {
                ProcessOptions.NavigateBookmark(current, (string)processValue);
            }
            AssistantScope.NavigateBookmark(DirectoryHelper.NavigateBookmark(ViewAttribute.NavigateBookmark()), 878, ref addinValue);
            if (addinValue != null)
            {
                AddinProvider.NavigateBookmark(current, (string)addinValue);
            }
            AssistantScope.NavigateBookmark(DirectoryHelper.NavigateBookmark(ViewAttribute.NavigateBookmark()), 879, ref emulatorValue);
            if (emulatorValue != null)
            {
                EmulatorSettings.NavigateBookmark(current, (string)emulatorValue);
            }
            AssistantScope.NavigateBookmark(DirectoryHelper.NavigateBookmark(ViewAttribute.NavigateBookmark()), 875, ref flagValue);
            // A null flag counts as false; a non-null value that is not a bool throws on the cast.
            PackageLayout.NavigateBookmark(current, flagValue != null && (bool)flagValue);
            // When a list is given, that same list object is passed on and returned, so the caller
            // sees the result in its own list.
            if (versions == null)
            {
                versions = Method.NavigateBookmark();
            }
            AddinStream.NavigateBookmark(versions, current);
            return versions;
        }
    }
}
