using System.Collections.Generic;

namespace SyneLin.WsBaseCore
{
	internal static class WindowAttribute
	{
		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.Diagnostics.DebuggerStepThrough]
		internal static List<global::SyneLin.WsBasicTypes.Data.VersionData> SaveEmulator(List<global::SyneLin.WsBasicTypes.Data.VersionData> versions, string name = "")
		{
			global::SyneLin.WsBasicTypes.Data.VersionData created = MethodStream.HideStream();
			NodeStream.HideStream(created, Disk.HideStream());
			PackageService.HideStream(created, name);
			AspectToken.HideStream(created, FunctionOptions.HideStream(PackageEventArgs.HideStream(FormFactory.HideStream(ComponentSerializer.HideStream()))));
			global::SyneLin.WsBasicTypes.Data.VersionData data = created;
			// The value under key 868 is treated as licence data only when it is present; a
			// missing key leaves that field unset.
			bool hasLicenseData = DialogTable.HideStream(ResourceContext.HideStream(OptionsToken.HideStream()), 868, out var licenseDataValue);
			if (licenseDataValue != null)
			{
				global::SyneLin.LTools.Data.LData licenseData = (global::SyneLin.LTools.Data.LData)licenseDataValue;
				StubHelper.HideStream(data, ConditionStack.HideStream(licenseData));
			}
			// Keys 867, 864, 877, 878 and 879 must hold strings when present, because they are
			// cast without a check.
			bool hasValue867 = DialogTable.HideStream(ResourceContext.HideStream(OptionsToken.HideStream()), 867, out var value867);
			if (value867 != null)
			{
				RegistrySite.HideStream(data, (string)value867);
			}
			bool hasValue864 = DialogTable.HideStream(ResourceContext.HideStream(OptionsToken.HideStream()), 864, out var value864);
			if (value864 != null)
			{
				// The value under 864 is combined with the field already set from key 868, so this
				// step must come after it.
				StubHelper.HideStream(data, DomainDesigner.HideStream(ProjectConverter.HideStream(data), (string)value864));
			}
			bool hasValue877 = DialogTable.HideStream(ResourceContext.HideStream(OptionsToken.HideStream()), 877, out var value877);
			if (value877 != null)
			{
				MenuItemOptions.HideStream(data, (string)value877);
			}
			bool hasValue878 = DialogTable.HideStream(ResourceContext.HideStream(OptionsToken.HideStream()), 878, out var value878);
			if (value878 != null)
			{
				ProjectOptions.HideStream(data, (string)value878);
			}
			bool hasValue879 = DialogTable.HideStream(ResourceContext.HideStream(OptionsToken.HideStream()), 879, out var value879);
			if (value879 != null)
			{
				AssistantSet.HideStream(data, (string)value879);
			}
			DialogTable.HideStream(ResourceContext.HideStream(OptionsToken.HideStream()), 875, out var flagValue);
			// A missing value under key 875 counts as false; a present value must be a bool.
			PageSet.HideStream(data, flagValue != null && (bool)flagValue);
			if (versions == null)
			{
				versions = MenuItemResolver.HideStream();
			}
			ContextDictionary.HideStream(versions, data);
			return versions;
		}
	}
}
