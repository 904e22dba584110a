/*
 * Builds one VersionData record, fills it from stored values read by integer key, and hands it
 * with a list to a final helper. Each read writes into a ref object. A null result skips that
 * field, except for the last one, where null counts as false. The method returns the list passed
 * in, or a new list when the caller passes null.
 */
using SyneLin.WsBasicTypes.Data;
using System.Collections.Generic;

namespace GALVENO.TendonDesignerProject
{
    internal static class EditorEditor
    {
        /// <summary>
        /// logList defaults to an empty string and goes to one setup helper before any reads
        /// happen.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerNonUserCode]
        internal static List<VersionData> FreeDeployment(List<VersionData> userDataID, string logList = "")
        {
            SyneLin.WsBasicTypes.Data.VersionData versionData = RegistrySerializer.SearchXmlFile();
            RegistryHelper.SearchXmlFile(versionData, PaneCollection.SearchXmlFile());
            EditorStream.SearchXmlFile(versionData, logList);
            BookmarkSerializer.SearchXmlFile(versionData, TreeNodeProvider.SearchXmlFile(PluginHelper.SearchXmlFile(DriveSet.SearchXmlFile(ActivityEventArgs.SearchXmlFile()))));
            object storedData = null;
            // File here is this namespace's File class, not System.IO.File. The source is fetched
            // again before each read.
            File.SearchXmlFile(ConfigCollection.SearchXmlFile(AssemblyAttribute.SearchXmlFile()), 868, ref storedData);
            object firstText = null;
            object appendText = null;
            object secondText = null;
            object thirdText = null;
            object fourthText = null;
            object flagValue = null;
            if (storedData != null)
            {
                // The cast throws InvalidCastException if the stored object is not an LData.
                SyneLin.LTools.Data.LData lData = (SyneLin.LTools.Data.LData)storedData;
                ToolbarList.SearchXmlFile(versionData, ActivitySet.SearchXmlFile(lData));
            }
            File.SearchXmlFile(ConfigCollection.SearchXmlFile(AssemblyAttribute.SearchXmlFile()), 867, ref firstText);
            if (firstText != null)
            {
                // Each text value is cast with (string), so a stored value that is not a string
                // throws InvalidCastException.
                EditorSet.SearchXmlFile(versionData, (string)firstText);
            }
            File.SearchXmlFile(ConfigCollection.SearchXmlFile(AssemblyAttribute.SearchXmlFile()), 864, ref appendText);
            if (appendText != null)
            {
                ToolbarList.SearchXmlFile(versionData, TextFileContext.SearchXmlFile(ActionSettings.SearchXmlFile(versionData), (string)appendText));
            }
            File.SearchXmlFile(ConfigCollection.SearchXmlFile(AssemblyAttribute.SearchXmlFile()), 877, ref secondText);
            if (secondText != null)
            {
                PathSettings.SearchXmlFile(versionData, (string)secondText);
            }
            File.SearchXmlFile(ConfigCollection.SearchXmlFile(AssemblyAttribute.SearchXmlFile()), 878, ref thirdText);
            if (thirdText != null)
            {
                DatabaseSet.SearchXmlFile(versionData, (string)thirdText);
            }
            File.SearchXmlFile(ConfigCollection.SearchXmlFile(AssemblyAttribute.SearchXmlFile()), 879, ref fourthText);
            if (fourthText != null)
            {
                TextFileService.SearchXmlFile(versionData, (string)fourthText);
            }
            File.SearchXmlFile(ConfigCollection.SearchXmlFile(AssemblyAttribute.SearchXmlFile()), 875, ref flagValue);
            // A missing flag means false; a flag that is present must be a boxed bool.
            PartitionStack.SearchXmlFile(versionData, flagValue != null && (bool)flagValue);
            // A null list is replaced, so a caller can pass null and get a new list back.
            if (userDataID == null)
            {
                userDataID = AspectService.SearchXmlFile();
            }
            WindowStack.SearchXmlFile(userDataID, versionData);
            return userDataID;
        }
    }
}
