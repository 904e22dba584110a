/*
 * Builds one VersionData record, fills its fields from integer-keyed lookups against a shared data
 * source, and appends it to a list. When the caller passes no list, a new one is created. Each
 * lookup reports its value through a ref object, and the code decides from that value alone
 * whether to set a field, not from the returned flag. The list it returns is the caller's own list
 * when one was given.
 */
using SyneLin.LTools.Data;
using SyneLin.WsBasicTypes.Data;
using System.Collections.Generic;
using System.Diagnostics;

namespace ValroTra
{
	internal static class AddinSerializer
	{
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static List<VersionData> RebuildBookmark(List<VersionData> reasonMap, string childVariable = "")
		{
			// childVariable defaults to an empty string when the caller omits it.
			VersionData versionData = DockingPaneInfo.RebuildBookmark();
			MenuItemStream.RebuildBookmark(versionData, GroupSite.RebuildBookmark());
			EmulatorConverter.RebuildBookmark(versionData, childVariable);
			EmulatorList.RebuildBookmark(versionData, RegistryManager.RebuildBookmark(ComponentEditor.RebuildBookmark(StubFactory.RebuildBookmark(ToolbarQueue.RebuildBookmark()))));
			VersionData data = versionData;
			object obj = null;
			// Every lookup queries the source returned by DeploymentTable through MenuType; the
			// bool result is stored but never decides anything, only whether the ref value came
			// back non-null.
			bool flag = MenuList.RebuildBookmark(MenuType.RebuildBookmark(DeploymentTable.RebuildBookmark()), 868, ref obj);
			object obj2 = null;
			object obj3 = null;
			object obj4 = null;
			object obj5 = null;
			object obj6 = null;
			object obj7 = null;
			if (obj != null)
			{
				// Key 868 must hold an LData; any other type makes the cast throw.
				LData lData = (LData)obj;
				EditorTree.RebuildBookmark(data, VectorDesigner.RebuildBookmark(lData));
			}
			// Keys 867, 864, 877, 878 and 879 are expected to hold strings; a missing key leaves
			// that field as it was.
			flag = MenuList.RebuildBookmark(MenuType.RebuildBookmark(DeploymentTable.RebuildBookmark()), 867, ref obj2);
			if (obj2 != null)
			{
				FunctionProvider.RebuildBookmark(data, (string)obj2);
			}
			flag = MenuList.RebuildBookmark(MenuType.RebuildBookmark(DeploymentTable.RebuildBookmark()), 864, ref obj3);
			if (obj3 != null)
			{
				// EditorTree is also called for key 868; when both keys are present this later
				// call is the last one applied, and it passes a value that combines
				// FunctionTable's read of data with the string.
				EditorTree.RebuildBookmark(data, PaneInfo.RebuildBookmark(FunctionTable.RebuildBookmark(data), (string)obj3));
			}
			flag = MenuList.RebuildBookmark(MenuType.RebuildBookmark(DeploymentTable.RebuildBookmark()), 877, ref obj4);
			if (obj4 != null)
			{
				ActionType.RebuildBookmark(data, (string)obj4);
			}
			flag = MenuList.RebuildBookmark(MenuType.RebuildBookmark(DeploymentTable.RebuildBookmark()), 878, ref obj5);
			if (obj5 != null)
			{
				IconInfo.RebuildBookmark(data, (string)obj5);
			}
			MenuList.RebuildBookmark(MenuType.RebuildBookmark(DeploymentTable.RebuildBookmark()), 879, ref obj6);
			if (obj6 != null)
			{
				VectorInfo.RebuildBookmark(data, (string)obj6);
			}
			flag = MenuList.RebuildBookmark(MenuType.RebuildBookmark(DeploymentTable.RebuildBookmark()), 875, ref obj7);
			// A missing key 875 yields false; a non-bool value makes the cast throw.
			CommandManager.RebuildBookmark(data, obj7 != null && (bool)obj7);
			if (reasonMap == null)
			{
				// A null list is replaced with a new one, so a caller passing null still gets a
				// list holding just this record.
				reasonMap = OptionsList.RebuildBookmark();
			}
			ConnectionHelper.RebuildBookmark(reasonMap, data);
			return reasonMap;
		}
	}
}
